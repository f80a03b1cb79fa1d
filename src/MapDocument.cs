/*
 * Reads and writes maps as XML files in a maps folder. GetPhysicMap loads the physicmap element
 * into a grid of tiles, where each line element is row y and each tile in it is column x, then
 * builds the listed entities by type name against the new map. SaveMap writes the same layout
 * back, looping rows then columns and storing each entity's runtime type name and position, so a
 * saved file matches what the loader expects.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using RTSEngine.Entities;
using RTSEngine.Utils;
using Brume;
using RTSEngine.GameLogic;
using System.Globalization;

namespace RTSEngine
{
    public class MapDocument
    {
        /// <summary>
        /// Executable folder plus Maps and a trailing separator. Map names are appended straight
        /// onto this, so any value set through MapsFolder needs its own trailing separator too.
        /// </summary>
        private readonly string DefaultMapsFolder = Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar + "Maps" + Path.DirectorySeparatorChar;

        private string _strMapsFolder;

        #region Gets/Sets

        public string MapsFolder { get { return _strMapsFolder; } set { _strMapsFolder = value; } }

        #endregion

        #region Variables

        private Brume.Brume _oBrume;

        #endregion

        #region Methodes

        public MapDocument(Brume.Brume pBrume)
        {
            _oBrume = pBrume;
            _strMapsFolder = DefaultMapsFolder;

        }

        public PhysicMap GetPhysicMap(string pMapName)
        {
            // Gives the shared texture and model manager this engine before any tile is built,
            // since its static lookups read the engine stored here.
            MapTexturesAndModelsManager.GetInstance().Initialize(_oBrume);

            XmlDocument xDoc = new XmlDocument();
            // With no resolver, external resources the file refers to, such as DTDs, are not
            // fetched.
            xDoc.XmlResolver = null;
            xDoc.Load(_strMapsFolder + pMapName + ".xml");

            XmlNode nodeMap = xDoc.SelectSingleNode("//physicmap");

            // A missing attribute makes the indexer return null and .Value throw
            // NullReferenceException; a non-numeric size makes int.Parse throw FormatException.
            string sType = nodeMap.Attributes["type"].Value;
            int iWidth = int.Parse(nodeMap.Attributes["width"].Value);
            int iHeight = int.Parse(nodeMap.Attributes["height"].Value);

            XmlNodeList nodeLines = xDoc.SelectNodes("//physicmap/lines/line");
            // The grid is sized from the attributes, not from the content: more lines or tiles
            // than declared throw IndexOutOfRangeException, and fewer leave null cells.
            Tile[,] oMap = new Tile[iWidth, iHeight];
            int iY = 0;
            foreach (XmlNode nodeLine in nodeLines)
            {

                XmlNodeList nodeTiles = nodeLine.SelectNodes("tile");
                int iX = 0;
                foreach (XmlNode nodeTile in nodeTiles)
                {
                    oMap[iX, iY] = GetTileFromNode(nodeTile, sType, iX, iY);
                    oMap[iX, iY].Initialize(iX, iY);
                    iX++;
                }
                iY++;
            }

            #region Read&Create Entities
            PhysicMap oPhysicMap = new PhysicMap(pMapName, sType, iWidth, iHeight, oMap);
            CreateEntities(xDoc.SelectNodes("//physicmap/entities/entity"), oPhysicMap);
            return oPhysicMap;
            #endregion

        }

        private Tile GetTileFromNode(XmlNode pNode, string pMapType, int x, int y)
        {
            int iTexture = int.Parse(pNode.Attributes["texture"].Value);
            int iModel = int.Parse(pNode.Attributes["model"].Value);
            return new Tile(_oBrume, iModel, iTexture, pMapType, x, y);
        }

        /// <summary>
        /// Create entities from node and push the entities for the physicMap
        /// </summary>
        /// <param name="pLstEntities">XmlNodeList containing the entities to initialize</param>
        /// <param name="pMap">PhysicMap</param>
        private void CreateEntities(XmlNodeList pLstEntities, PhysicMap pMap)
        {
            foreach (XmlNode oNode in pLstEntities)
            {
                var sType = oNode.Attributes["type"].Value;
                // Commas become dots and parsing uses en-US, so "1,5" and "1.5" both read as 1.5,
                // which accepts files saved under a comma-decimal culture.
                float fLocationX=float.Parse(oNode.Attributes["locationX"].Value.Replace(',','.'),
                    NumberStyles.Float,
                    new CultureInfo("en-US"));
                float fLocationY=float.Parse(oNode.Attributes["locationY"].Value.Replace(',','.'),
                    NumberStyles.Float,
                    new CultureInfo("en-US"));
                float fLocationZ=float.Parse(oNode.Attributes["locationZ"].Value.Replace(',','.'),
                    NumberStyles.Float,
                    new CultureInfo("en-US"));
                // TypeInvoker resolves the type name with the engine, map and position as
                // arguments; a non-null result that isn't a MapEntity makes the cast throw
                // InvalidCastException.
                var oEntity = (MapEntity)TypeInvoker.InvokeConstructor(sType, _oBrume, pMap, new BrumeVector(fLocationX, fLocationY, fLocationZ));

            }
        }

        /// <summary>
        /// Save map to an xml file in the maps folder
        /// </summary>
        public void SaveMap(PhysicMap pMap)
        {
            XmlDocument xDoc = new XmlDocument();

            // Any existing file of that name is overwritten, and the text is written in
            // Encoding.Default.
            XmlTextWriter writer = new XmlTextWriter(_strMapsFolder + pMap.MapName + ".xml", System.Text.Encoding.Default);

            writer.WriteStartDocument();

            writer.WriteStartElement("map");

            writer.WriteStartElement("physicmap");
            writer.WriteAttributeString("type", pMap.MapType);
            writer.WriteAttributeString("width", pMap.Width.ToString());
            writer.WriteAttributeString("height", pMap.Height.ToString());

            writer.WriteStartElement("lines");
            // Rows are the outer loop and columns the inner one, matching the loader, which takes
            // each line as the next y.
            for (int y = 0; y < pMap.Height; y++)
            {
                writer.WriteStartElement("line");
                for (int x = 0; x < pMap.Width; x++)
                {
                    writer.WriteStartElement("tile");
                    writer.WriteAttributeString("texture", pMap.Map[x, y].IndexTexture.ToString());
                    writer.WriteAttributeString("model", pMap.Map[x, y].IndexModel.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("entities");
            foreach (MapEntity oEntity in pMap.Entities)
            {
                writer.WriteStartElement("entity");
                writer.WriteAttributeString("type", oEntity.GetType().ToString());
                // Coordinates use the current culture's ToString, so a comma-decimal culture
                // writes "1,5"; the loader's comma replacement reads this back.
                writer.WriteAttributeString("locationX", oEntity.GetPosition().X.ToString());
                writer.WriteAttributeString("locationY", oEntity.GetPosition().Y.ToString());
                writer.WriteAttributeString("locationZ", oEntity.GetPosition().Z.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
        }
        #endregion
    }
}
