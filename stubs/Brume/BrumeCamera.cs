// Stand-in for the Brume 3D engine, which cannot be had: its cameras, plain pinhole cameras with
// a 45 degree vertical field of view.
using System;
using System.Drawing;

namespace Brume
{
    public class BrumeCamera
    {
        /// <summary>
        /// Vertical field of view, in radians.
        /// </summary>
        private const double FIELD_OF_VIEW = Math.PI / 4;

        #region Attributes
        public Brume brume;
        public string Name;
        public BrumeVector Pos;
        private BrumeVector _dir;
        private BrumeVector _up;
        #endregion

        #region Properties
        public BrumeVector Dir
        {
            get { return _dir; }
        }
        public BrumeVector Up
        {
            get { return _up; }
        }
        public BrumeVector Right
        {
            get { return BrumeVector.Cross(_up, _dir); }
        }
        #endregion

        public BrumeCamera(Brume pBrume, string pName)
            : this(pBrume, pName, new BrumeVector(0, 0, 0), new BrumeVector(0, 0, 1), new BrumeVector(0, 1, 0))
        {
        }

        public BrumeCamera(Brume pBrume, string pName, BrumeVector pPos, BrumeVector pDir, BrumeVector pUp)
        {
            brume = pBrume;
            Name = pName;
            Pos = pPos;
            Orient(pDir, pUp);
        }

        #region Methods
        public void Orient(BrumeVector pDir, BrumeVector pUp)
        {
            _dir = pDir;
            _dir.Normalize();
            _up = pUp;
            _up.Normalize();
        }

        public virtual void Move(float fElapsedTime)
        {
        }

        /// <summary>
        /// Ray from the camera through the mouse pixel.
        /// </summary>
        public BrumeRay GetRayFromMouse()
        {
            BrumeVector right, up;
            float fTan, fAspect;
            GetAxes(out right, out up, out fTan, out fAspect);
            float fX = (2f * brume.WindowMouseX / brume.BrumeWidth - 1) * fTan * fAspect;
            float fY = (1 - 2f * brume.WindowMouseY / brume.BrumeHeight) * fTan;
            return new BrumeRay(Pos, _dir + right * fX + up * fY);
        }

        /// <summary>
        /// Pixel of a world point, and how many pixels a length of pSize there takes; false
        /// behind the camera.
        /// </summary>
        internal bool Project(BrumeVector pPoint, float pSize, out PointF pPixel, out float pPixels)
        {
            BrumeVector right, up;
            float fTan, fAspect;
            GetAxes(out right, out up, out fTan, out fAspect);
            BrumeVector v = pPoint - Pos;
            float fDepth = BrumeVector.Dot(v, _dir);
            pPixel = PointF.Empty;
            pPixels = 0;
            if (fDepth <= 0.01f)
                return false;
            float fX = BrumeVector.Dot(v, right) / (fDepth * fTan * fAspect);
            float fY = BrumeVector.Dot(v, up) / (fDepth * fTan);
            pPixel = new PointF((fX + 1) * brume.BrumeWidth / 2, (1 - fY) * brume.BrumeHeight / 2);
            pPixels = pSize / (fDepth * fTan) * brume.BrumeHeight / 2;
            return true;
        }

        private void GetAxes(out BrumeVector pRight, out BrumeVector pUp, out float pTan, out float pAspect)
        {
            pRight = Right;
            pRight.Normalize();
            pUp = BrumeVector.Cross(_dir, pRight);
            pTan = (float)Math.Tan(FIELD_OF_VIEW / 2);
            pAspect = (float)brume.BrumeWidth / brume.BrumeHeight;
        }
        #endregion
    }

    /// <summary>
    /// Camera turned by the mouse and moved freely.
    /// </summary>
    public class BrumeFPSCamera : BrumeCamera
    {
        /// <summary>
        /// Radians turned for each pixel the mouse moves.
        /// </summary>
        private const float TURN = 0.005f;

        public BrumeFPSCamera(Brume pBrume, string pName, BrumeVector pPos, BrumeVector pDir, BrumeVector pUp)
            : base(pBrume, pName, pPos, pDir, pUp)
        {
        }

        /// <summary>
        /// Turns right for a move right (around the world's vertical) and down for a move down
        /// (around the camera's right).
        /// </summary>
        public void FPSOrient(float pDeltaX, float pDeltaY)
        {
            BrumeVector vertical = new BrumeVector(0, 1, 0);
            BrumeVector dir = BrumeVector.Rotate(Dir, vertical, pDeltaX * TURN);
            BrumeVector up = BrumeVector.Rotate(Up, vertical, pDeltaX * TURN);
            BrumeVector right = BrumeVector.Cross(up, dir);
            right.Normalize();
            Orient(BrumeVector.Rotate(dir, right, pDeltaY * TURN), BrumeVector.Rotate(up, right, pDeltaY * TURN));
        }

        public void FPSMove(BrumeVector pMove)
        {
            Pos += pMove;
        }
    }
}
