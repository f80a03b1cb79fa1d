/*
 * Two flower map entities that differ only in their texture. Each is a single textured square
 * using mesh id 0, raised 0.1 above the entity position and tilted along normalized (-1,-1,1). Its
 * up vector is the cross product of that direction with the X axis. SetPosition applies the same
 * 0.1 offset before the base class stores the position.
 */
using System;
using Brume;

namespace RTSEngine.Entities
{
    public class NiceFlower : MapEntity
    {
        private const float SIZE = 0.2f;
        private const string TEXTURENAME = "niceflower.png";

        public NiceFlower(Brume.Brume pBrume, PhysicMap pMapOwner, BrumeVector pPosition)
            :base(pMapOwner,pPosition)
        {
            _model = new BrumeLightedObject(pBrume, "niceFlower");
            BrumeSquareMeshTextured squareMesh = MapTexturesAndModelsManager.GetModelFromId(0);

            _model = new BrumeLightedObject(pBrume, "niceFlower");
            _model.Mesh = squareMesh;
            _model.RenderStates.Texture[0] = pBrume.GetTexture(TEXTURENAME);
            _model.RenderStates.Lighted = false;
            _model.RenderStates.AlphaTesting = BrumeRenderParams.Greater;
            _model.RenderStates.AlphaTestingValue = 254;
            _model.Pos = pPosition;
            // The 0.1 lift is also reapplied in SetPosition, and the two values must stay equal.
            _model.Pos.Y += 0.1f;
            _model.Size = SIZE; 

            // The minimum corner is -0.2/0.5 = -0.4 and the maximum corner is SIZE/0.5 = 0.4 on
            // each axis.
            _model.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-0.2f, -0.2f, -0.2f) / 0.5f,new BrumeVector(SIZE, SIZE, SIZE) / 0.5f));
            BrumeVector orient = new BrumeVector(-1.0f, -1.0f, 1.0f);
            orient.Normalize();
            // The cross product of (-1,-1,1) and (1,0,0) is (0,1,1), scaled by 1/√3 after
            // normalizing, which is perpendicular to the facing direction.
            _model.Orient(orient, BrumeVector.Cross(orient, new BrumeVector(1, 0, 0)));
        }
      
        public override void SetPosition(BrumeVector pPosition)
        {
            _model.Pos = pPosition;
            _model.Pos.Y += 0.1f;
            base.SetPosition(pPosition);
        }
    }

    /// <summary>
    /// Same layout as NiceFlower, with only the texture constant changed.
    /// </summary>
    public class Flower: MapEntity
    {
        private const float SIZE = 0.2f;
        private const string TEXTURENAME = "gayflower.png";

        /// <summary>
        /// Keeps the 0.1 lift used in the constructor.
        /// </summary>
        public override void SetPosition(BrumeVector pPosition)
        {
            _model.Pos = pPosition;
            _model.Pos.Y += 0.1f;
            base.SetPosition(pPosition);
        }

        public Flower(Brume.Brume pBrume, PhysicMap pMapOwner, BrumeVector pPosition)
            :base(pMapOwner,pPosition)
        {
            _model = new BrumeLightedObject(pBrume, "niceFlower");
            BrumeSquareMeshTextured squareMesh = MapTexturesAndModelsManager.GetModelFromId(0);

            _model = new BrumeLightedObject(pBrume, "niceFlower");
            _model.Mesh = squareMesh;
            _model.RenderStates.Texture[0] = pBrume.GetTexture(TEXTURENAME);
            _model.RenderStates.Lighted = false;
            _model.RenderStates.AlphaTesting = BrumeRenderParams.Greater;
            _model.RenderStates.AlphaTestingValue = 254;
            _model.Pos = pPosition;
            _model.Pos.Y += 0.1f;
            _model.Size = SIZE;

            _model.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-0.2f, -0.2f, -0.2f) / 0.5f, new BrumeVector(SIZE, SIZE, SIZE) / 0.5f));
            BrumeVector orient = new BrumeVector(-1.0f, -1.0f, 1.0f);
            orient.Normalize();
            _model.Orient(orient, BrumeVector.Cross(orient, new BrumeVector(1, 0, 0)));
        }

    }
}
