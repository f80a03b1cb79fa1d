/*
 * A tower built from data. Its mesh, range type and projectile type are given as strings, and the
 * type names are resolved at runtime through TypeInvoker. Attack restarts the cooldown and builds
 * a projectile 2.2 above the tower aimed at the current Target. Remove runs the base cleanup and
 * then takes the model out of the engine.
 */
using System;
using System.Collections.Generic;
using RTSEngine.Utils;
using Brume;
using RTSEngine.Entities.Explosions;
using System.Drawing;

namespace RTSEngine.Entities.Static.Buildings.Towers
{
    public class GenericTower : Tower
    {
        /// <summary>
        /// type of projectile used by the tower
        /// </summary>
        private string _strProjectileType;

        /// <summary>
        /// Create a new Generic tower
        /// </summary>
        /// <param name="pLocation"></param>
        /// <param name="pCoolDown"></param>
        /// <param name="pRangeDistance"></param>
        /// <param name="pRangeType"></param>
        /// <param name="pMeshName"></param>
        /// <param name="pSize"></param>
        /// <param name="pProjectileType"></param>
        /// <param name="pDamage">Represents the damage made by each projectile</param>
        public GenericTower(BrumeVector pLocation,int pOwnerId,int pCoolDown, int pRangeDistance,int pConstitution,string pRangeType,string pProjectileType,string pMeshName, float pSize,int pDamage) 
            :base(pLocation,pCoolDown,pRangeDistance,pConstitution,pOwnerId)
        {
            _strProjectileType = pProjectileType;
            _iDamage = pDamage;

            BrumeXMesh model = EntitiesModelLoader.GetModel(RTSEngineForm.Engine, pMeshName);
            _object = new BrumeLightedObject(RTSEngineForm.Engine, "GenericTower");
            _object.Size = pSize;
            _object.RenderStates.Lighted = false;
            _object.RenderStates.UseOwnAmbientLight = true;
            _object.RenderStates.AmbientLight = Color.FromArgb(50, 50, 50);
            _object.Mesh = model;
            _object.Pos = pLocation;

            _object.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-0.5f, -0.5f, 0.0f) / pSize, new BrumeVector(0.5f, 0.5f, 4.0f) / pSize));

            // The range type must have a constructor taking (int, this tower, BrumeVector, Color).
            // The distance is doubled, so 3 becomes 6. InvokeConstructor returns null when no type
            // has that name, which leaves Range null.
            Range = (BaseRange)TypeInvoker.InvokeConstructor(pRangeType, pRangeDistance*2, this, pLocation, Color.Green);
        }


        public override void UpdatePreviewPosition(BrumeVector pLocation)
        {
            base.UpdatePreviewPosition(pLocation);
        }

        //Generate a projectile
        public override void Attack()
        {
            // The cooldown is reset before the projectile is made, so TowersAI skips this tower
            // until it runs down.
            _fCurrentCoolDown = CoolDown;
            BrumeVector location = Location;
            location.Y += 2.2f;
            // The projectile type must accept (BrumeVector, WorldEntity, int), as
            // CanonBulletProjectile does. The returned reference is not kept here.
            Projectiles.Projectile projectile = (Projectiles.Projectile)TypeInvoker.InvokeConstructor(_strProjectileType, location, Target, _iDamage);
        }

        public override void Remove()
        {
            base.Remove();
            // The null check means Remove does nothing to the engine when no model was created.
            if (_object != null) _object.brume.RemoveObject(_object);
        }
    }
}
