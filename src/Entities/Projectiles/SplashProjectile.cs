using System;
using Brume;
using RTSEngine.GameLogic;
using RTSEngine.Entities.Explosions;

namespace RTSEngine.Entities.Projectiles
{
    /// <summary>
    /// Projectile with area damage
    /// </summary>
    public class SplashProjectile : Projectile
    {
        /// <summary>
        /// range of the splash 
        /// </summary>
        private float _fRangeSplash;

        /// <summary>
        /// Damage of the splash
        /// </summary>
        private int _iSplashDamage;

        #region getter setter

        public float RangeSplash
        {
            get { return _fRangeSplash; }
            set { _fRangeSplash = value; }
        }
        public int SplashDamage
        {
            get { return _iSplashDamage; }
            set { _iSplashDamage = value; }
        }

        #endregion

        /// <summary>
        /// The object created here is plain. Subclasses replace _object with their own model.
        /// </summary>
        public SplashProjectile(BrumeVector pLocation, WorldEntity pTarget, int pDamage,float pRangeOfSplash, int pSplashDamage)
            : base(pTarget,pDamage)
       {
            _object = new BrumeObject(RTSEngineForm.Engine, "splash");
            _object.Pos = pLocation;
            _fRangeSplash = pRangeOfSplash;
            _iSplashDamage = pSplashDamage;

       }

       /// <summary>
       /// Homes toward the target's current location at 0.01 per elapsed unit. The target must not
       /// be null.
       /// </summary>
       public override void Update(float pElapsedTime, GameMap pGameMap)
       {
           BrumeVector direction = Target.Location - _object.Pos;
           // Normalizing gives constant speed regardless of distance, but this needs the
           // projectile not to sit exactly on the target.
           direction.Normalize();

           _object.Pos += direction * pElapsedTime * 0.01f;

           base.Update(pElapsedTime, pGameMap);

        }

        /// <summary>
        /// When hit, start to damage all the other world entity around
        /// </summary>
        /// <param name="pTarget"></param>
       protected override void Hit(WorldEntity pTarget)
       {
           //Detect all the world entities in range
           foreach (WorldEntity entity in RTSEngineForm.Engine.WorldEntitiesManager.WorldEntities)
           {
               //Circle collision detection
               if (!(entity is MapEntity))
               {
                   // Squared distance on the ground plane avoids a square root. For example, a
                   // splash range of 2 compares against 4.
                   float dist =
                       (_object.Pos.X - entity.Location.X) * (_object.Pos.X - entity.Location.X) +
                       (_object.Pos.Z - entity.Location.Z) * (_object.Pos.Z - entity.Location.Z);
                   // Allied entities are also hit, and the main target can take both splash and
                   // direct damage.
                   if (dist < _fRangeSplash * _fRangeSplash)
                   {
                       //Hit the target
                       entity.Hit(_iSplashDamage);
                   }
               }
           }
           
           base.Hit(pTarget);
       }


       
    }
}
