using System.Collections.Generic;
using Brume;
using RTSEngine.Entities.Projectiles;
using RTSEngine.GameLogic;

namespace RTSEngine
{
namespace Entities
{
    /// <summary>
    /// Base of every placed or moving object; each instance registers itself with the engine's
    /// entity manager on construction and leaves it in Remove.
    /// </summary>
    public class WorldEntity
    {
        #region Attributs
        /// <summary>
        /// Position dans le monde de l'entité
        /// </summary>
        protected BrumeVector _Location=new BrumeVector();
        /// <summary>
        /// Le propriétaire de l'entité (1 ou 2)
        /// </summary>
        protected int _iOwnerId;
        /// <summary>
        /// Le model 3D de l'entité
        /// </summary>
        protected BrumeObject _object;
        /// <summary>
        /// La constitution de l'entité
        /// </summary>
        protected int _iConstitution;
        /// <summary>
        /// La constitution maximale (représente 100% constitution)
        /// </summary>
        protected int _iConstitutionMax;
        /// <summary>
        /// Est-elle en vie (false= mort, destructible)
        /// </summary>
        private bool _bIsAlive=true;
        #endregion

        #region Propriétés
        /// <summary>
        /// Son emplacement
        /// </summary>
        public BrumeVector Location
        {
            get { return _Location; }
            // Keeps the rendered model in step with the logical position, so _object must already
            // be set before this setter is used.
            set { _Location =value; _object.Pos=value; }
        }
        /// <summary>
        /// Sa position X
        /// </summary>
        public float X { get {return _Location.X; } }
        /// <summary>
        /// Sa position hauteur
        /// </summary>
        public float Y { get { return _Location.Y; } }
        /// <summary>
        /// Sa position Z
        /// </summary>
        public float Z { get { return _Location.Z; } }
        /// <summary>
        /// Sa constitution
        /// </summary>
        public int Constitution { get { return _iConstitution; } set { _iConstitution = value; } }
        /// <summary>
        /// Constitution maximale
        /// </summary>
        public int ConstitutionMax { get { return _iConstitutionMax; } set { _iConstitutionMax = value; } }
        /// <summary>
        /// Joueur propriétaire
        /// </summary>
        public int OwnerId { get { return _iOwnerId; } set { _iOwnerId = value; } }
        /// <summary>
        /// Si l'unité est en vie (false= morte, supprimer)
        /// </summary>
        public bool IsAlive { get { return _bIsAlive; } set { _bIsAlive = value; } }
        #endregion

        public delegate void WorldEntityHandler(WorldEntity pEntity);
        public event WorldEntityHandler Removed;

        public WorldEntity()
        {
            // Registration happens in the base constructor, before any derived constructor has
            // built its model.
            RTSEngineForm.Engine.WorldEntitiesManager.Add(this);
        }

        public virtual void Update(GameMap pGameMap, float pElapsedTime)
        {
            
        }

        /// <summary>
        /// Quand infligé touché
        /// </summary>
        /// <param name="pDamage"></param>
        public virtual void Hit(int pDamage)
        {
            // Guards against a second death: once dead, further hits are ignored so Remove and the
            // Removed event run only once.
            if(!_bIsAlive)
                return;
            Constitution -= pDamage;
            // Zero counts as death, so an entity with 10 constitution hit for 10 is removed.
            if (Constitution <= 0)
            {
                _bIsAlive = false;
                Remove();
                GameMap.RemoveEntity(this);
                // Raised after the entity has left the engine and the map, when someone listens.
                if (Removed != null)
                    Removed(this);
            }
        }
        /// <summary>
        /// Touché par un projectile
        /// </summary>
        public virtual void Hit(Projectile pProjectile)
        {
            // Only the projectile's Damage is applied; its other state is not used here.
            Hit(pProjectile.Damage);
        }
        /// <summary>
        /// Permet de supprimer l'entité du monde
        /// </summary>
        public virtual void Remove()
        {
            // Removes the model first, then drops the entity from the update list.
            RTSEngineForm.Engine.RemoveObject(_object);
            RTSEngineForm.Engine.WorldEntitiesManager.Remove(this);
        }
    }
}
}
