/*
 * A monster built from data. Its mesh is loaded by name through EntitiesModelLoader, its
 * animations are registered with BrumeAnimationManager, and one of them is chosen by name. The
 * rotation type given to the constructor decides, in the Dir setter, how the movement direction
 * maps onto the mesh orientation.
 */
using System;
using Brume;
using RTSEngine.GameLogic;
using System.Drawing;

namespace RTSEngine.Entities.Moveable.MoveableEntities
{
    public class GenericMonster : BasicMonster
    {
        /// <summary>
        /// Rotation type of the mesh
        /// </summary>
        private int _iRotationType;

        /// <summary>
        /// Change the rotation of the mesh
        /// </summary>
        public override Brume.BrumeVector Dir
        {
            get
            {
                return base.Dir;
            }

            set
            {
                base.Dir = value;

                BrumeVector dir = Dir;
                // Type 0 turns the mesh to face backward, so (1,0,2) becomes (-1,0,-2).
                if (_iRotationType == 0)
                    dir = -Dir;
                // Type 1 swaps X and Z and keeps Y, so (1,0,2) becomes (2,0,1). Any other value
                // passes Dir through unchanged.
                if (_iRotationType == 1)
                {
                    dir.X = Dir.Z;
                    dir.Z = Dir.X;
                }
                _object.Orient(dir, new BrumeVector(0, 1, 0));

            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="pLocation"></param>
        /// <param name="pConstitution"></param>
        /// <param name="pSpeedMax"></param>
        /// <param name="pMeshName"></param>
        /// <param name="pLighted"></param>
        /// <param name="pAmbiantColor"></param>
        /// <param name="pSize"></param>
        /// <param name="pAnimationName"></param>
        /// <param name="pRotationType">Rotation type of the mesh, 0 inverts the direction, 1 swaps X and Z</param>
        public GenericMonster(BrumeVector pLocation,int pOwnerId, int pConstitution, int pSpeedMax,
            string pMeshName, bool pLighted,System.Drawing.Color pAmbiantColor,
            float pSize, string pAnimationName,int pRotationType)
            : base(pLocation, pSpeedMax, pConstitution,pOwnerId)
        {

            BrumeXMesh model = EntitiesModelLoader.GetModel(RTSEngineForm.Engine, pMeshName);
            BrumeAnimationManager.AddAnimationsFromMesh(model);

            // Appending a new Guid gives each monster a distinct object name.
            _object = new BrumeLightedObject(RTSEngineForm.Engine,"ok" + Guid.NewGuid().ToString());
            _object.RenderStates.Lighted = pLighted;
            // The object uses its own ambient colour only when lighting is on.
            _object.RenderStates.UseOwnAmbientLight = pLighted;
            _object.RenderStates.AmbientLight = pAmbiantColor;
            _object.Mesh = model;
            _object.Size = pSize;
            // The location is raised by half the size, so a size of 2 adds 1 to Y. It is stored in
            // _Location after the base constructor has already set it.
            pLocation.Y += pSize / 2;
            _iRotationType = pRotationType;
            _Location = pLocation;

            // The box corners are divided by the size. For example, a size of 0.5 gives a box from
            // (-1,-1,0) to (1,1,8).
            _object.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-0.5f, -0.5f, 0.0f) / pSize, new BrumeVector(0.5f, 0.5f, 4.0f) / pSize));
            _object.Animation = BrumeAnimationManager.GetAnimation(pAnimationName);
        }
        
    }

}
