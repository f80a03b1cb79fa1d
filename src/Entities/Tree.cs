/*
 * Places a tree made of two engine objects: a lit mesh chosen by number, and a shadow mesh drawn
 * through a shadow projection matrix. Just before each render, the shadow's world transform is set
 * to _shadowMatrix, whose translation follows the tree's location. The constructor and SetPosition
 * must therefore keep that translation and the model's Y lift in step. Removing the tree removes
 * both objects.
 */
using System;
using System.Collections.Generic;
using Brume;
using System.Drawing;
using RTSEngine.Entities.Static;

namespace RTSEngine.Entities
{
    /// <summary>
    /// Représente un arbre, objet statique qui ne peut pas être bougé.
    /// </summary>
    public class Tree : MapEntity
    {
        private const float SIZE = 0.035f;

        /// <summary>
        /// This field is static, so every Tree shares it. It only supplies the model number for the
        /// short constructor.
        /// </summary>
        private static System.Random random = new System.Random();
        private BrumeMatrix _shadowMatrix;
        private BrumeLightedObject _shadowObject;

        /// <summary>
        /// Créer un arbre .
        /// </summary>
        /// <param name="pBrume"></param>
        /// <param name="pMapOwner"></param>
        /// <param name="pLocation"></param>
        public Tree(Brume.Brume pBrume, PhysicMap pMapOwner, BrumeVector pLocation)
            : this(pBrume, pMapOwner, pLocation, random.Next(1, 5))
        {
        }

        /// <summary>
        /// Créer un arbre en choisissant le numéro du modèle.
        /// </summary>
        /// <param name="pBrume">le moteur.</param>
        /// <param name="pMapOwner">le monde où sera déclaré l'arbre.</param>
        /// <param name="pLocation">sa position.</param>
        /// <param name="pModelIndex">le numéro du modèle des arbres</param>
        public Tree(Brume.Brume pBrume, PhysicMap pMapOwner, BrumeVector pLocation, int pModelIndex)
            : base(pMapOwner, pLocation)
        {
            // The file name is built from the number, for example 3 gives "Tree3.x". The short
            // constructor picks 1 to 4, because Random.Next excludes its upper bound.
            BrumeXMesh model = EntitiesModelLoader.GetModel(pBrume, "Tree" + pModelIndex.ToString() + ".x");
            _model = new BrumeLightedObject(pBrume, "ok");
            _model.RenderStates.Lighted = true;
            _model.RenderStates.UseOwnAmbientLight = true;
            _model.RenderStates.AmbientLight = Color.LightSteelBlue;
            _model.Mesh = model;
            _model.Size = SIZE;
            _model.Orient(new BrumeVector(0, 1, 0), new BrumeVector(0, 0, 1));
            _model.Pos = pLocation;
            _model.Pos.Y += 0.0175f;
            // The corners are divided by SIZE: 0.5 / 0.035 is about 14.29 and 4 / 0.035 is about
            // 114.3.
            _model.AddBoundingBox(
                new BrumeBoundingBox(
                    new BrumeVector(-0.5f, -0.5f, 0) / SIZE,
                    new BrumeVector(0.5f, 0.5f, 4f) / SIZE
                    )
             );

            BrumeXMesh shadowModel = EntitiesModelLoader.GetModel(pBrume, "TreeShadow.x");
            _shadowObject = new BrumeLightedObject(pBrume, "shadow");
            _shadowObject.Mesh = shadowModel;
            _shadowObject.Size = SIZE;
            _shadowObject.Orient(new BrumeVector(0, 1, 0), new BrumeVector(0, 0, 1));
            _shadowObject.Pos = pLocation;
            _shadowObject.Pos.Y += 0.0175f;
            _shadowObject.AddBoundingBox(
                new BrumeBoundingBox(
                    new BrumeVector(-0.5f, -0.5f, 0) / SIZE,
                    new BrumeVector(0.5f, 0.5f, 4f) / SIZE
                    )
             );


            BrumePlane plane = new BrumePlane(new BrumeVector(0, 0, 0), new BrumeVector(0, 0, 1), new BrumeVector(1, 0, 0));
            // The fourth component is 0, which marks a direction rather than a point, as a shadow
            // matrix for directional light expects.
            BrumeVector4 LightDir = new BrumeVector4(-0.03f, 1.0f, 0.03f, 0.0f);
            LightDir.Normalize();

            _shadowMatrix = BrumeMatrix.GetShadowMatrix(plane, LightDir);
            // The writes to M41, M42 and M43 come after the scale and overwrite the translation
            // row.
            _shadowMatrix.Scale(SIZE);
            _shadowMatrix.M41 = pLocation.X;
            // The Y translation is fixed at 0.001 whatever the tree's height, and Z is shifted by
            // 0.01.
            _shadowMatrix.M42 = 0.001f;
            _shadowMatrix.M43 = pLocation.Z + 0.01f;

            // This hook makes _shadowMatrix the world transform each time the shadow object is
            // drawn.
            _shadowObject.BeforeRenderEvent += new BrumeObjectSimpleDelegate(_shadowObject_BeforeRenderEvent);
            _shadowObject.RenderStates.AlphaBlending = BrumeRenderParams.Greater | BrumeRenderParams.Texture0;
            _shadowObject.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-0.5f, -0.5f, 0) / SIZE, new BrumeVector(0.5f, 0.5f, 4f) / SIZE));
        }

        /// <summary>
        /// _shadowObject.Pos is not changed here; the shadow's placement comes from _shadowMatrix,
        /// which is applied before each render.
        /// </summary>
        public override void SetPosition(BrumeVector pPosition)
        {
            _model.Pos = pPosition;
            // Same Y offset and shadow Z shift as the constructor.
            _model.Pos.Y += 0.0175f;

            _shadowMatrix.M41 = pPosition.X;
            _shadowMatrix.M42 = 0.001f;
            _shadowMatrix.M43 = pPosition.Z + 0.01f;
            base.SetPosition(pPosition);
        }

        private void _shadowObject_BeforeRenderEvent(BrumeObject obj)
        {
            // Goes through the engine's graphics API, so the handler's BrumeObject argument is not
            // used.
            _shadowObject.brume.GraphicApi.SetWorld(_shadowMatrix);
        }

        /// <summary>
        /// Supprimer l'arbre et son ombre.
        /// </summary>
        public override void Remove()
        {
            // base.Remove drops the tree model and does the WorldEntity removal. The shadow is a
            // separate engine object, so it must be removed on its own.
            base.Remove();
            _shadowObject.brume.RemoveObject(_shadowObject);
        }

        public override void Destroy()
        {
        }
    }
}
