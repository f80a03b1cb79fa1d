/*
 * Builds an unlit, textured entity from model 0 of the map model manager. It sits 0.10 above its
 * map position and is turned along a fixed diagonal. SetPosition reapplies the same lift, so the
 * model and the stored location stay 0.10 apart in Y.
 */
using System;
using Brume;

namespace RTSEngine.Entities
{
    /// <summary>
    /// Il se tourne toujours vers l'écran lorsque l'on le pose en position LOLLLLLLLLLLL
    /// </summary>
    public class RedThing : MapEntity
    {
        private const float SIZE = 0.20f;
        private const string TEXTURENAME = "strangered.png";

        public RedThing(Brume.Brume pBrume, PhysicMap pMapOwner, BrumeVector pPosition)
            : base(pMapOwner, pPosition)
        {
            _model = new BrumeLightedObject(pBrume, "niceFlower");
            BrumeSquareMeshTextured model = MapTexturesAndModelsManager.GetModelFromId(0);
            _model = new BrumeLightedObject(pBrume, "niceFlower");
            _model.Mesh = model;
            _model.RenderStates.Texture[0] = pBrume.GetTexture(TEXTURENAME);
            _model.RenderStates.Lighted = false;
            _model.RenderStates.AlphaTesting = BrumeRenderParams.Lesser | BrumeRenderParams.Texture0;
            _model.RenderStates.AlphaTestingValue = 255;
            _model.Pos = pPosition;
            // Only the model is lifted; the location kept by MapEntity stays at pPosition.
            _model.Pos.Y += 0.10f;
            _model.Size = SIZE;
            // Each corner is divided by 0.5, which gives a box from -0.4 to 0.4 on every axis.
            _model.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-0.20f, -0.20f, -0.20f) / 0.5f,
               new BrumeVector(SIZE, SIZE, SIZE) / 0.5f));
            // dir normalizes to about (-0.577, -0.577, 0.577). Its cross product with the X axis
            // gives the up vector (0, 0.577, 0.577), which is not normalized here.
            BrumeVector dir = new BrumeVector(-1, -1, 1);
            dir.Normalize();
            _model.Orient(dir, BrumeVector.Cross(dir, new BrumeVector(1,0,0)));
        }

        public override void SetPosition(BrumeVector pPosition)
        {
            // Same 0.10 lift as the constructor, so a moved model keeps its height above the
            // location.
            _model.Pos = pPosition;
            _model.Pos.Y += 0.10f;

            base.SetPosition(pPosition);
        }
    }
}
