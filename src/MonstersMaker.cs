/*
 * Reads monster definitions from monsterlist.xml into a dictionary keyed by name and builds
 * monsters from them. Initialize must run before CreateMonster. It parses each monster element's
 * attributes into a MonsterDefinition, stores it, and preloads its mesh through
 * EntitiesModelLoader so later monsters reuse the cached model. CreateMonster looks up a
 * definition and passes its values, with a fixed colour, to the GenericMonster constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using Brume;

namespace RTSEngine
{
    namespace Entities
    {
        namespace Moveable
        {
            namespace MoveableEntities
            {
                /// <summary>
                /// Chargeur/générateur d'entités
                /// </summary>
                public class MonstersMaker
                {
                    #region Attributs
                    /// <summary>
                    /// Only Initialize fills this dictionary; the setter lets callers replace it as
                    /// a whole.
                    /// </summary>
                    private Dictionary<string,MonsterDefinition> _lstMonstersDefinition = new Dictionary<string,MonsterDefinition>();
                    #endregion

                    #region Propriétés
                    /// <summary>
                    /// Liste des définitions de monstres
                    /// </summary>
                    public Dictionary<string, MonsterDefinition> MonstersDefinition
                    {
                        get { return _lstMonstersDefinition; }
                        set { _lstMonstersDefinition = value; }
                    }
                    #endregion

                    /// <summary>
                    /// Initialise le générateur d'entités
                    /// </summary>
                    public void Initialize()
                    {
                        XmlDocument xdoc = new XmlDocument();
                        // The path is relative, so it resolves against the process's current
                        // directory. XmlDocument.Load throws if the file is missing or malformed.
                        xdoc.Load("monsterlist.xml");
                        // The // prefix matches monster elements at any depth, not only those
                        // under the root.
                        XmlNodeList nodeList = xdoc.SelectNodes("//monster");
                        //parcoure la liste des monstres
                        foreach (XmlNode xnode in nodeList)
                        {
                            //liste des valeurs d'un node
                            String name = xnode.Attributes["name"].Value;
                            // A fixed en-US culture makes the period the decimal separator
                            // whatever the machine's locale, so 1.5 parses as 1.5 everywhere.
                            float speedMax = float.Parse(xnode.Attributes["speedMax"].Value, NumberStyles.Float, new CultureInfo("en-US"));
                            // If an attribute is missing, the indexer returns null and .Value
                            // throws NullReferenceException. Loading stops partway through, with
                            // the earlier monsters already added.
                            String meshName = xnode.Attributes["meshName"].Value;
                            // Boolean.Parse accepts true or false in any letter case, with
                            // surrounding whitespace, and throws on anything else, such as 1 or
                            // yes.
                            bool lighted = Boolean.Parse(xnode.Attributes["lighted"].Value);
                            float size = float.Parse(xnode.Attributes["size"].Value, NumberStyles.Float, new CultureInfo("en-US"));
                            String animationName = xnode.Attributes["animationName"].Value;
                            float offsety = float.Parse(xnode.Attributes["offsety"].Value, NumberStyles.Float, new CultureInfo("en-US"));
                            // Unlike the float fields, this parse uses the current culture, which
                            // makes no difference for plain digits.
                            int rotationType = int.Parse(xnode.Attributes["rotationType"].Value);

                            //crée un nouveau objet units existant
                            MonsterDefinition mdef = new MonsterDefinition();
                            mdef.AnimationName = animationName;
                            mdef.Lighted = lighted;
                            mdef.MeshName = meshName;
                            mdef.MonsterName = name;
                            mdef.Size = size;
                            mdef.SpeedMax = speedMax;
                            mdef.OffsetY = offsety;
                            mdef.RotationType = rotationType;

                            // Dictionary.Add throws ArgumentException on a repeated name, so two
                            // monster elements with the same name abort loading. A second call to
                            // Initialize fails the same way on its first entry.
                            _lstMonstersDefinition.Add(name, mdef);
                            //Charge le model d'avance
                           EntitiesModelLoader.GetModel(RTSEngineForm.Engine,meshName);
                        }
                    }
                    /// <summary>
                    /// Crée un monstre d'après la définition du nom donné
                    /// </summary>
                    public GenericMonster CreateMonster(string pName, BrumeVector pLocation, int pOwnerId, int pConstitution)
                    {
                        // The indexer throws KeyNotFoundException for a name that Initialize did
                        // not load.
                        MonsterDefinition mdef = _lstMonstersDefinition[pName];
                        // The int cast truncates SpeedMax toward zero, so 2.9 becomes 2 and
                        // anything below 1 becomes 0. Every monster gets the colour
                        // LightSteelBlue.
                        return new GenericMonster(pLocation, pOwnerId, pConstitution, (int)mdef.SpeedMax, mdef.MeshName,
                            mdef.Lighted, System.Drawing.Color.LightSteelBlue, mdef.Size, mdef.AnimationName, mdef.RotationType);
                    }

                    #region EntityDefinition
                    /// <summary>
                    /// Définition d'une entité (rôle aproximatif d'une classe)
                    /// </summary>
                    public struct MonsterDefinition
                    {
                        /// <summary>
                        /// MonsterDefinition is a struct, so a lookup yields a copy. Setting a
                        /// property directly on MonstersDefinition[name] does not compile, and
                        /// changing a local copy leaves the stored definition untouched.
                        /// </summary>
                        private string _strMonsterName;
                        private string _strMeshName;
                        private float _fSpeedMax;
                        private bool _bLighted;
                        private float _fSize;
                        private string _strAnimationName;
                        private float _fOffsetY;
                        private int _iRotationType;

                        /// <summary>
                        /// Nom/type d'entité
                        /// </summary>
                        public string MonsterName
                        {
                            get { return _strMonsterName; }
                            set { _strMonsterName = value; }
                        }
                        /// <summary>
                        /// Nom du model utilisé (qui peut être partagé entre entités)
                        /// </summary>
                        public string MeshName
                        {
                            get { return _strMeshName; }
                            set { _strMeshName = value; }
                        }
                        /// <summary>
                        /// Maximum vitesse
                        /// </summary>
                        public float SpeedMax
                        {
                            get { return _fSpeedMax; }
                            set { _fSpeedMax = value; }
                        }
                        /// <summary>
                        /// Si l'objet est lumineux ou pas (utile pour les cartes à 3d)
                        /// </summary>
                        public bool Lighted
                        {
                            get { return _bLighted; }
                            set { _bLighted = value; }
                        }
                        /// <summary>
                        /// Taille de l'objet (X,Y et Z par rapport au centre)
                        /// </summary>
                        public float Size
                        {
                            get { return _fSize; }
                            set { _fSize = value; }
                        }
                        /// <summary>
                        /// Animation à lancer
                        /// </summary>
                        public string AnimationName
                        {
                            get { return _strAnimationName; }
                            set { _strAnimationName = value; }
                        }
                        /// <summary>
                        /// Filled from the offsety attribute, parsed with the en-US culture.
                        /// </summary>
                        public float OffsetY
                        {
                            get { return _fOffsetY; }
                            set { _fOffsetY = value; }
                        }
                        /// <summary>
                        /// Type de rotation (0= doit regarder vers la cible... 1=faire juste un tourguet)
                        /// </summary>
                        public int RotationType
                        {
                            get { return _iRotationType; }
                            set { _iRotationType = value; }
                        }
                    }
                    #endregion
                }
            }
        }
    }
}
