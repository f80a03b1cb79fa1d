/*
 * A tower that fires canon bullets. The constructor takes the tower mesh from the shared cache,
 * scales and places the model, and gives the tower a cross-shaped range. Attack restarts the
 * cooldown and creates a projectile 2.2 units above the tower's location, aimed at the current
 * Target. Remove lets Tower and Building tear down their parts and then removes the model.
 */
using System;
using System.Collections.Generic;
using Brume;
using RTSEngine.Entities.Projectiles;

namespace RTSEngine
{
    namespace Entities
    {
        namespace Static
        {
            namespace Buildings
            {
                namespace Towers
                {
                    public class CanonTower : Tower
                    {
                        #region Attributs
                        /// <summary>
                        /// Scale applied to the model; the bounding box below is divided by this
                        /// value.
                        /// </summary>
                        private const float SIZE = 0.014f;
                        /// <summary>
                        /// Tower stores this as both the cooldown and the starting current
                        /// cooldown, so the countdown begins full rather than at zero.
                        /// </summary>
                        private const int COOLDOWN = 2000;
                        private const int RANGEDISTANCE = 10;
                        private const int DMG = 22;
                        private const int CONSTITUTION = 250;
                        #endregion

                        #region Constructeurs
                        public CanonTower(BrumeVector pLocation, int pOwnerId)
                            : base(pLocation, COOLDOWN, RANGEDISTANCE, CONSTITUTION, pOwnerId)
                        {
                            //Model rendu
                            BrumeXMesh tour = EntitiesModelLoader.GetModel(RTSEngineForm.Engine, "Basic Metal Tower.X");
                            _object = new BrumeLightedObject(RTSEngineForm.Engine, "canonTower");
                            _object.Size = SIZE;
                            _object.RenderStates.Lighted = true;
                            _object.RenderStates.UseOwnAmbientLight = true;
                            _object.RenderStates.AmbientLight = System.Drawing.Color.FromArgb(50, 50, 50);
                            // The mesh is the cached instance, so every canon tower shares it.
                            _object.Mesh = tour;
                            _object.Orient(new BrumeVector(0, 1, 0), new BrumeVector(0, 0, 1));
                            _object.Pos = pLocation;
                            _object.Pos.Y += 0.007f;
                            // The box spans -0.5 to 0.5 in X and Y and 0 to 4 in Z before the
                            // division by SIZE, which gives about -35.7 to 35.7 and 0 to 285.7.
                            _object.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-0.5f, -0.5f, 0) / SIZE, new BrumeVector(0.5f, 0.5f, 4) / SIZE));

                            //Crée la range
                            Range = new CrossRange(20, this, pLocation, System.Drawing.Color.Green);
                        }
                        #endregion

                        #region Methodes
                        /// <summary>
                        /// Mise à jour de la position de la tour en construction
                        /// </summary>
                        /// <param name="pLocation">Position</param>
                        public override void UpdatePreviewPosition(BrumeVector pLocation)
                        {
                            base.UpdatePreviewPosition(pLocation);
                        }
                        /// <summary>
                        /// Attaque
                        /// </summary>
                        public override void Attack()
                        {
                            // Tower.Update counts this value down by elapsed time on each update.
                            _fCurrentCoolDown = CoolDown;
                            BrumeVector towerpos = Location;
                            // The spawn point is the tower's location raised 2.2 in Y.
                            towerpos.Y += 2.2f;
                            // The projectile registers itself with the projectile manager.
                            new CanonBulletProjectile(towerpos, Target, DMG);
                        }
                        /// <summary>
                        /// Suppression de cette entité du monde
                        /// </summary>
                        public override void Remove()
                        {
                            // Tower.Remove has already removed the model, the health bar, the
                            // manager entry and the range before this line runs.
                            base.Remove();
                            if (_object != null)
                                _object.brume.RemoveObject(_object);
                        }
                        #endregion
                    }
                }
            }
        }
    }
}
