/*
 * A grass tuft made of three crossing textured squares that all share mesh id 0 from
 * MapTexturesAndModelsManager. The main model sits 0.3 above the entity position, and two children
 * are turned along (1,0,2) and (-1,0,2) after those vectors are normalized. SetPosition reapplies
 * the same offset before the base class stores the position.
 */
using System;
using Brume;

namespace RTSEngine.Entities
{
    public class Grass : MapEntity
    {
        /// <summary>
        /// One scale is shared by the parent square and both children.
        /// </summary>
        private const float SIZE = 0.6f;
        private const string TEXTURENAME = "gras_02.png";

        public Grass(Brume.Brume pBrume,PhysicMap pMapOwner, BrumeVector pPosition)
            : base(pMapOwner,pPosition)
        {
            _model = new BrumeLightedObject(pBrume, "grass");
            BrumeSquareMeshTextured squareMesh = MapTexturesAndModelsManager.GetModelFromId(0);

            _model = new BrumeLightedObject(pBrume, "grass");
            _model.Mesh = squareMesh;
            _model.RenderStates.Texture[0] = pBrume.GetTexture(TEXTURENAME);
            _model.RenderStates.Lighted = false;
            // Alpha test passing values above 254 draws only fully opaque texels, so soft edges are
            // cut rather than blended.
            _model.RenderStates.AlphaTesting = BrumeRenderParams.Greater;
            _model.RenderStates.AlphaTestingValue = 254;
            _model.Pos = pPosition;
            // The 0.3 lift is also reapplied in SetPosition, and the two values must stay equal.
            _model.Pos.Y += 0.3f;
            _model.Size = SIZE;

            // Dividing by 0.5 gives a box from (-0.4,-0.4,-0.4) to (0.4,0.4,0.4).
            _model.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-0.2f, -0.2f, -0.2f) / 0.5f, new BrumeVector(0.2f, 0.2f, 0.2f) / 0.5f));
            BrumeLightedObject[] childs = new BrumeLightedObject[2];

            childs[0] = new BrumeLightedObject(pBrume, "grass");
            childs[0].Mesh = squareMesh;
            childs[0].RenderStates.Texture[0] = pBrume.GetTexture(TEXTURENAME);
            childs[0].RenderStates.Lighted = false;
            childs[0].RenderStates.AlphaTesting = BrumeRenderParams.Greater;
            childs[0].RenderStates.AlphaTestingValue = 254;
            childs[0].Size = SIZE;
            // Normalized, (1,0,2) becomes about (0.447, 0, 0.894).
            BrumeVector orient = new BrumeVector(1.0f, 0.0f, 2.0f);
            orient.Normalize();
            childs[0].Orient(orient, new BrumeVector(0.0f, 1.0f, 0.0f));
            _model.AddChild(childs[0]);

            childs[1] = new BrumeLightedObject(pBrume, "grass");
            childs[1].Mesh = squareMesh;
            childs[1].RenderStates.Texture[0] = pBrume.GetTexture(TEXTURENAME);
            childs[1].RenderStates.Lighted = false;
            childs[1].RenderStates.AlphaTesting = BrumeRenderParams.Greater;
            childs[1].RenderStates.AlphaTestingValue = 254;
            childs[1].Size = SIZE;
            // Only the second child is billboarded; the first keeps its fixed orientation.
            childs[1].Billboarding = true;
            orient = new BrumeVector(-1.0f, 0.0f, 2.0f);
            orient.Normalize();
            childs[1].Orient(orient, new BrumeVector(0.0f, 1.0f, 0.0f));
            _model.AddChild(childs[1]);
        }

        /// <summary>
        /// Moving the grass repeats the constructor's placement: the model goes to the new position
        /// plus 0.3 on Y.
        /// </summary>
        public override void SetPosition(BrumeVector pPosition)
        {
            _model.Pos = pPosition;
            _model.Pos.Y += 0.3f;
            base.SetPosition(pPosition);
        }
    }
}
