/*
 * A splash projectile shown as a small "mine.X" mesh. It takes its damage from the caller and
 * passes fixed splash values to the base class.
 */
using Brume;

namespace RTSEngine.Entities.Projectiles
{
    public class CanonBulletProjectile: SplashProjectile
    {
        /// <summary>
        /// Scale applied to the loaded mesh.
        /// </summary>
        private const float SIZE = 0.008f;
        
        /// <summary>
        /// The bullet does pDamage direct damage with a splash of radius 2 and 1 damage.
        /// </summary>
        public CanonBulletProjectile(BrumeVector pLocation, WorldEntity pTarget, int pDamage)
            : base(pLocation,pTarget,pDamage,2,1)
       {

           BrumeXMesh model = EntitiesModelLoader.GetModel(RTSEngineForm.Engine, "mine.X");

           // This replaces the _object made by the SplashProjectile constructor. The position is
           // copied again here, raised 0.1.
           _object = new BrumeLightedObject(RTSEngineForm.Engine, "CanonBulletProjectile");
           _object.Mesh = model;
           _object.Init();
           _object.Pos = pLocation;
           _object.Pos.Y += 0.1f;
           _object.Size = SIZE;
           _object.Orient(new BrumeVector(0, 1, 0), new BrumeVector(0, 0, 1));

       }
    }
}
