/*
 * Builds a projectile that draws as an alpha-blended, billboarded textured square lifted 0.1 above
 * its start. Each Update slides that square straight toward the target's current location, then
 * hands over to the base projectile update.
 */
using System;
using Brume;
using RTSEngine.GameLogic;

namespace RTSEngine.Entities.Projectiles
{
    public class MagicalProjectile : BalisticProjectile
    {

        #region Constructors
        public MagicalProjectile(BrumeVector pLocation, WorldEntity pTarget, int pDamage) : 
            base(pLocation, pTarget, pDamage)
        {
            _object = new BrumeSquareTextured(RTSEngineForm.Engine,"o");
            _object.Mesh.Init();
            _object.Init();
            _object.RenderStates.Texture[0] = RTSEngineForm.Engine.GetTexture("dno3.png");
            _object.RenderStates.AlphaBlending = BrumeRenderParams.AlphaEnable | BrumeRenderParams.AlphaBlendingAlpha | BrumeRenderParams.AlphaTestNotEqual0 | BrumeRenderParams.Alpha;
            _object.Pos = pLocation;
            _object.Pos.Y += 0.1f;
            _object.Size = 1f;
            _object.RenderStates.UseOwnAmbientLight = true;
            _object.Billboarding = true;
        }
        #endregion
        #region Methodes
        public override void Update(float pElapsedTime, GameMap pGameMap)
        {
            BrumeVector dir = Target.Location - _object.Pos;
            dir.Normalize();
            // Speed is 0.01 per unit of elapsed time whatever the distance, so elapsed 20 moves
            // the square 0.2 toward the target.
            _object.Pos += dir * pElapsedTime * 0.01f;

            base.Update(pElapsedTime,pGameMap);

        }
        #endregion
    }
}
