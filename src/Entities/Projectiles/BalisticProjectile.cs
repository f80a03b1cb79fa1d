/*
 * A projectile that, when it hits its target, spawns a magical explosion at its current position
 * before the base hit logic runs.
 */
using Brume;

namespace RTSEngine.Entities.Projectiles
{
    public class BalisticProjectile : Projectile
    {
        public BalisticProjectile(BrumeVector pLocation, WorldEntity pTarget, int pDamage)
            : base(pTarget, pDamage)
        { }

        protected override void Hit(WorldEntity pTarget)
        {
            new Explosions.MagicalExplosion(_object.Pos);
            base.Hit(pTarget);
        }
    }
}
