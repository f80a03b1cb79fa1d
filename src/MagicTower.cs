/*
 * A tower that fires magical projectiles and carries an additively blended sprite 3.2 units above
 * its location. The sprite's move event grows it from 0.1 toward 1 and spins it around the active
 * camera's view direction. Each Attack restarts the cooldown, fires from the sprite's height and
 * shrinks the sprite back to 0.1, so the sprite regrows between shots. Remove lets Tower and
 * Building tear down their parts and then removes the sprite.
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
                    public class MagicTower : Tower
                    {
                        #region Attributs
                        private const float SIZE = 0.014f;
                        private const int COOLDOWN = 2000;
                        private const int RANGEDISTANCE = 5;
                        private const int DMG = 16;
                        private const int CONSTITUTION = 250;
                        private BrumeSquareTextured _magicalSphere;
                        /// <summary>
                        /// Spin angle in radians for the sprite; the move event advances it, and
                        /// nothing resets it.
                        /// </summary>
                        private float _fCurrentRotation = 0;
                        #endregion

                        #region Constructeurs
                        public MagicTower(BrumeVector pLocation,int pOwnerId)
                            : base(pLocation,COOLDOWN,RANGEDISTANCE, CONSTITUTION, pOwnerId)
                        {
                            //Model rendu
                            BrumeXMesh tour = EntitiesModelLoader.GetModel(RTSEngineForm.Engine, "Tower metal.X");
                            _object = new BrumeLightedObject(RTSEngineForm.Engine, "ok");
                            _object.Size = SIZE;
                            _object.RenderStates.Lighted = true;
                            _object.RenderStates.UseOwnAmbientLight = true;
                            _object.RenderStates.AmbientLight = System.Drawing.Color.FromArgb(50,50,50);
                            _object.Mesh = tour;
                            _object.Orient(new BrumeVector(0, 1, 0), new BrumeVector(0, 0, 1));
                            _object.Pos = pLocation;
                            _object.Pos.Y += 0.007f;
                            _object.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-0.5f, -0.5f, 0) / SIZE, new BrumeVector(0.5f, 0.5f, 4) / SIZE));
                            
                            //Crée la range
                            Range = new CircularRange(10, this,pLocation, System.Drawing.Color.Green);
                            //magical sphere
                            _magicalSphere = new BrumeSquareTextured(RTSEngineForm.Engine, "o");
                            // The square's mesh is initialised before its texture and render
                            // states are set, in the same order as the Building health bar.
                            _magicalSphere.Mesh.Init();
                            _magicalSphere.RenderStates.Texture[0] = RTSEngineForm.Engine.GetTexture("dno3.png");
                            // Additive blending adds the sprite's colour to whatever is drawn
                            // behind it.
                            _magicalSphere.RenderStates.AlphaBlending = BrumeRenderParams.AddingBlending;
                            _magicalSphere.Pos = pLocation;
                            // 3.2 is also the height Attack fires from, so projectiles leave from
                            // the sprite.
                            _magicalSphere.Pos.Y += 3.2f;
                            _magicalSphere.Size = 0.1f;
                            // The handler receives an elapsed time and drives the growth and spin
                            // below.
                            _magicalSphere.MoveEvent += new BrumeObjectMoveDelegate(_magicalSphere_MoveEvent);
                            _magicalSphere.RenderStates.UseOwnAmbientLight = true;
                            // The box has the same footprint divided by SIZE as the tower, but it
                            // is only 0.5 tall, which is about 35.7 after the division.
                            _magicalSphere.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-0.5f, -0.5f, 0) / SIZE, new BrumeVector(0.5f, 0.5f, 0.5f) / SIZE));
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
							_magicalSphere.Pos = pLocation;
						}
                        /// <summary>
                        /// Evenement du move pour la magical sphere
                        /// </summary>
                        /// <param name="obj"></param>
                        /// <param name="fElapsedTime"></param>
                        void _magicalSphere_MoveEvent(BrumeObject obj, float fElapsedTime)
                        {
                            // Growth stops once Size reaches 1. Starting from 0.1, it needs a
                            // total elapsed time of 0.9 / 0.0005 = 1800, and the last step can
                            // pass 1 by up to one frame's increment.
                            if (_magicalSphere.Size < 1)
                                _magicalSphere.Size += fElapsedTime * 0.0005f;
                            // At 0.03 per unit of elapsed time, a full turn of 2π takes about 209.
                            _fCurrentRotation += fElapsedTime * 0.03f;
                            // The sprite faces along the camera direction. Its up vector is the
                            // cross product of that direction with a unit vector turning in the XY
                            // plane, so it stays perpendicular to the view and spins as the angle
                            // grows.
                            _magicalSphere.Orient(_magicalSphere.brume.ActiveCamera.Dir, BrumeVector.Cross(_magicalSphere.brume.ActiveCamera.Dir,new BrumeVector((float)Math.Cos(_fCurrentRotation), (float)Math.Sin(_fCurrentRotation), 0)));
                            // A cross product has unit length only for perpendicular unit vectors,
                            // so Up is normalised after Orient.
                            _magicalSphere.Up.Normalize();

                        }
                        /// <summary>
                        /// Attaque
                        /// </summary>
                        public override void Attack()
                        {
                            // This restarts the countdown that Tower.Update reduces by elapsed
                            // time.
                            _fCurrentCoolDown = CoolDown;
                            BrumeVector towerpos = Location;
                            towerpos.Y += 3.2f;
                            new MagicalProjectile(towerpos, Target, DMG);
                            // Setting the size back to 0.1 restarts the growth in the move event.
                            _magicalSphere.Size = 0.1f;
                        }
                        /// <summary>
                        /// Suppression de cette entité du monde
                        /// </summary>
                        public override void Remove()
                        {
                            // The base removal covers the model, the health bar, the manager entry
                            // and the range. The sprite is removed here because only this class
                            // holds it.
                            base.Remove();
                            if (_magicalSphere != null)
                                _magicalSphere.brume.RemoveObject(_magicalSphere);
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
