// Stand-in for the Brume 3D engine, which cannot be had: scene objects, meshes, textures, render
// states, animations and lights. Meshes and textures keep their names and read no file; an object
// is drawn as a square in its ambient colour.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Brume
{
    public delegate void BrumeObjectMoveDelegate(BrumeObject obj, float fElapsedTime);
    public delegate void BrumeObjectSimpleDelegate(BrumeObject obj);

    /// <summary>
    /// Object of the scene; it adds itself to its engine when built. A child's position is
    /// relative to its parent.
    /// </summary>
    public class BrumeObject
    {
        #region Attributes
        public Brume brume;
        public string Name;
        public BrumeVector Pos;
        public BrumeVector Up = new BrumeVector(0, 1, 0);
        public float Size = 1;
        public float XSize = 1;
        public float YSize = 1;
        public bool HasGlobalSize = true;
        public bool Billboarding;
        public bool ShowBoundingVolumes;
        public BrumeAnimation Animation;
        public BrumeMesh Mesh;
        public BrumeRenderStates RenderStates = new BrumeRenderStates();
        private BrumeObject _parent;
        private List<BrumeObject> _lstChildren = new List<BrumeObject>();
        #endregion

        public event BrumeObjectMoveDelegate MoveEvent;
        public event BrumeObjectSimpleDelegate BeforeRenderEvent;

        public BrumeObject(Brume pBrume, string pName)
        {
            brume = pBrume;
            Name = pName;
            pBrume.AddObject(this);
        }

        internal List<BrumeObject> Children
        {
            get { return _lstChildren; }
        }

        #region Methods
        public void Init()
        {
        }

        /// <summary>
        /// Only the up vector is kept: the plain view draws squares, which have no facing.
        /// </summary>
        public void Orient(BrumeVector pDir, BrumeVector pUp)
        {
            Up = pUp;
        }

        /// <summary>
        /// The plain view outlines an object's square instead of drawing its volumes.
        /// </summary>
        public void AddBoundingBox(BrumeBoundingBox pBox)
        {
        }

        public void AddChild(BrumeObject pChild)
        {
            pChild._parent = this;
            _lstChildren.Add(pChild);
        }

        internal void RaiseMove(float fElapsedTime)
        {
            if (MoveEvent != null)
                MoveEvent(this, fElapsedTime);
        }

        /// <summary>
        /// A HUD object is an XSize x YSize rectangle labelled with its texture; any other object
        /// is a square of half a world unit seen through the active camera.
        /// </summary>
        internal void Draw(Graphics pGraphics)
        {
            if (BeforeRenderEvent != null)
                BeforeRenderEvent(this);
            Color color = RenderStates.AmbientLight;
            if (RenderStates.Perspective == BrumeRenderParams.Ortho)
            {
                RectangleF rect = new RectangleF(brume.BrumeWidth / 2 + Pos.X - XSize / 2, brume.BrumeHeight / 2 - Pos.Y - YSize / 2, XSize, YSize);
                using (Brush brush = new SolidBrush(color))
                    pGraphics.FillRectangle(brush, rect);
                pGraphics.DrawRectangle(Pens.White, rect.X, rect.Y, rect.Width, rect.Height);
                if (RenderStates.Texture[0] != null)
                    pGraphics.DrawString(RenderStates.Texture[0].Name, SystemFonts.DefaultFont, Brushes.White, rect);
                return;
            }
            BrumeVector pos = Pos;
            for (BrumeObject parent = _parent; parent != null; parent = parent._parent)
                pos += parent.Pos;
            PointF point;
            float fPixels;
            if (brume.ActiveCamera == null || !brume.ActiveCamera.Project(pos, 0.5f, out point, out fPixels))
                return;
            fPixels = Math.Max(fPixels, 2);
            using (Brush brush = new SolidBrush(color))
                pGraphics.FillRectangle(brush, point.X - fPixels / 2, point.Y - fPixels / 2, fPixels, fPixels);
            if (ShowBoundingVolumes)
                pGraphics.DrawRectangle(Pens.White, point.X - fPixels / 2, point.Y - fPixels / 2, fPixels, fPixels);
        }
        #endregion
    }

    public class BrumeLightedObject : BrumeObject
    {
        public BrumeLightedObject(Brume pBrume, string pName)
            : base(pBrume, pName)
        {
        }
    }

    /// <summary>
    /// Object that comes with its own textured square mesh.
    /// </summary>
    public class BrumeSquareTextured : BrumeObject
    {
        public BrumeSquareTextured(Brume pBrume, string pName)
            : base(pBrume, pName)
        {
            Mesh = new BrumeSquareMeshTextured(pBrume, pName, 1, 1);
        }
    }

    #region Meshes and textures
    public class BrumeMesh
    {
        public string Name;

        public BrumeMesh(string pName)
        {
            Name = pName;
        }

        public void Init()
        {
        }
    }

    /// <summary>
    /// Mesh of an X file; the file is not read.
    /// </summary>
    public class BrumeXMesh : BrumeMesh
    {
        public BrumeXMesh(Brume pBrume, string pName, string pFileName, bool pSkinned)
            : base(pName)
        {
        }
    }

    public class BrumeSquareMeshTextured : BrumeMesh
    {
        public BrumeSquareMeshTextured(Brume pBrume, string pName, int pXRepeat, int pYRepeat)
            : base(pName)
        {
        }
    }

    public class BrumeTexture
    {
        public string Name;

        public BrumeTexture(string pName)
        {
            Name = pName;
        }
    }

    public class BrumeAnimation
    {
        public string Name;

        public BrumeAnimation(string pName)
        {
            Name = pName;
        }
    }

    /// <summary>
    /// Animations by name. Meshes are not read, so they bring no animations of their own.
    /// </summary>
    public static class BrumeAnimationManager
    {
        private static Dictionary<string, BrumeAnimation> _lstAnimations = new Dictionary<string, BrumeAnimation>();

        public static void AddAnimationsFromMesh(BrumeXMesh pMesh)
        {
        }

        public static BrumeAnimation GetAnimation(string pName)
        {
            if (!_lstAnimations.ContainsKey(pName))
                _lstAnimations.Add(pName, new BrumeAnimation(pName));
            return _lstAnimations[pName];
        }
    }
    #endregion

    #region Render states
    [Flags]
    public enum BrumeRenderParams
    {
        Normal = 1,
        Alpha = 2,
        AlphaEnable = 4,
        AlphaBlendingAlpha = 8,
        AlphaBlendingNormal = 16,
        AlphaTestNotEqual0 = 32,
        AddingBlending = 64,
        StandardAlpha = 128,
        Greater = 256,
        Lesser = 512,
        Texture0 = 1024,
        Ortho = 2048
    }

    [Flags]
    public enum BrumeTextureParams
    {
        TArgDiffuse = 1,
        TOpModulate = 2,
        TArgTexture = 4
    }

    public struct BrumeTextureState
    {
        public BrumeTextureParams ColorArg1;
        public BrumeTextureParams ColorArg2;
        public BrumeTextureParams ColorOperation;
    }

    /// <summary>
    /// How an object is drawn. Without its own ambient light an object is grey.
    /// </summary>
    public class BrumeRenderStates
    {
        public BrumeTexture[] Texture = new BrumeTexture[8];
        public BrumeTextureState[] TextureStates = new BrumeTextureState[8];
        public bool Lighted;
        public bool UseOwnAmbientLight;
        public Color AmbientLight = Color.DimGray;
        public BrumeRenderParams AlphaBlending;
        public BrumeRenderParams AlphaTesting;
        public int AlphaTestingValue;
        public BrumeRenderParams Perspective;
        public bool ZBuffered = true;
    }
    #endregion

    /// <summary>
    /// Light of one direction; the plain view draws no lighting.
    /// </summary>
    public class BrumeDirectionalLight
    {
        public bool Enabled;

        public BrumeDirectionalLight(Brume pBrume, string pName, BrumeVector pDir, BrumeVector pSide, Color pColor)
        {
        }

        public void Update()
        {
        }
    }
}
