// Stand-in for the Brume 3D engine, which cannot be had: its vectors, planes, matrices, rays and
// bounding boxes, computed for real.
using System;

namespace Brume
{
    public struct BrumeVector
    {
        public float X;
        public float Y;
        public float Z;

        public static readonly BrumeVector Empty = new BrumeVector(0, 0, 0);

        public BrumeVector(float pX, float pY, float pZ)
        {
            X = pX;
            Y = pY;
            Z = pZ;
        }

        #region Methods
        /// <summary>
        /// Gives the vector a length of one; a zero vector stays zero.
        /// </summary>
        public void Normalize()
        {
            float fLength = (float)Math.Sqrt(Dot(this, this));
            if (fLength == 0)
                return;
            X /= fLength;
            Y /= fLength;
            Z /= fLength;
        }

        internal static float Dot(BrumeVector pA, BrumeVector pB)
        {
            return pA.X * pB.X + pA.Y * pB.Y + pA.Z * pB.Z;
        }

        public static BrumeVector Cross(BrumeVector pA, BrumeVector pB)
        {
            return new BrumeVector(pA.Y * pB.Z - pA.Z * pB.Y, pA.Z * pB.X - pA.X * pB.Z, pA.X * pB.Y - pA.Y * pB.X);
        }

        /// <summary>
        /// Turns the vector by an angle in radians around a unit axis.
        /// </summary>
        internal static BrumeVector Rotate(BrumeVector pV, BrumeVector pAxis, float pAngle)
        {
            float fCos = (float)Math.Cos(pAngle);
            return pV * fCos + Cross(pAxis, pV) * (float)Math.Sin(pAngle) + pAxis * (Dot(pAxis, pV) * (1 - fCos));
        }
        #endregion

        #region Operators
        public static BrumeVector operator +(BrumeVector pA, BrumeVector pB)
        {
            return new BrumeVector(pA.X + pB.X, pA.Y + pB.Y, pA.Z + pB.Z);
        }
        public static BrumeVector operator -(BrumeVector pA, BrumeVector pB)
        {
            return new BrumeVector(pA.X - pB.X, pA.Y - pB.Y, pA.Z - pB.Z);
        }
        public static BrumeVector operator -(BrumeVector pA)
        {
            return new BrumeVector(-pA.X, -pA.Y, -pA.Z);
        }
        public static BrumeVector operator *(BrumeVector pA, float pF)
        {
            return new BrumeVector(pA.X * pF, pA.Y * pF, pA.Z * pF);
        }
        public static BrumeVector operator *(float pF, BrumeVector pA)
        {
            return pA * pF;
        }
        public static BrumeVector operator /(BrumeVector pA, float pF)
        {
            return new BrumeVector(pA.X / pF, pA.Y / pF, pA.Z / pF);
        }
        public static bool operator ==(BrumeVector pA, BrumeVector pB)
        {
            return pA.X == pB.X && pA.Y == pB.Y && pA.Z == pB.Z;
        }
        public static bool operator !=(BrumeVector pA, BrumeVector pB)
        {
            return !(pA == pB);
        }
        public override bool Equals(object obj)
        {
            return obj is BrumeVector && this == (BrumeVector)obj;
        }
        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode() * 31 ^ Z.GetHashCode() * 961;
        }
        #endregion
    }

    public struct BrumeVector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public BrumeVector4(float pX, float pY, float pZ, float pW)
        {
            X = pX;
            Y = pY;
            Z = pZ;
            W = pW;
        }

        public void Normalize()
        {
            float fLength = (float)Math.Sqrt(X * X + Y * Y + Z * Z + W * W);
            if (fLength == 0)
                return;
            X /= fLength;
            Y /= fLength;
            Z /= fLength;
            W /= fLength;
        }
    }

    /// <summary>
    /// Plane A x + B y + C z + D = 0, with (A, B, C) of length one.
    /// </summary>
    public struct BrumePlane
    {
        public float A;
        public float B;
        public float C;
        public float D;

        public BrumePlane(BrumeVector pPoint1, BrumeVector pPoint2, BrumeVector pPoint3)
        {
            BrumeVector normal = BrumeVector.Cross(pPoint2 - pPoint1, pPoint3 - pPoint1);
            normal.Normalize();
            A = normal.X;
            B = normal.Y;
            C = normal.Z;
            D = -BrumeVector.Dot(normal, pPoint1);
        }
    }

    /// <summary>
    /// 4 x 4 matrix for row vectors: a point p becomes p x M, and M41..M43 translate.
    /// </summary>
    public class BrumeMatrix
    {
        private float[,] _m = new float[4, 4];

        public float M41 { get { return _m[3, 0]; } set { _m[3, 0] = value; } }
        public float M42 { get { return _m[3, 1]; } set { _m[3, 1] = value; } }
        public float M43 { get { return _m[3, 2]; } set { _m[3, 2] = value; } }

        /// <summary>
        /// Flattens points onto the plane along the light: p becomes (P.L) p - (P.p) L, where a
        /// light with W = 0 is a direction.
        /// </summary>
        public static BrumeMatrix GetShadowMatrix(BrumePlane pPlane, BrumeVector4 pLight)
        {
            float[] plane = { pPlane.A, pPlane.B, pPlane.C, pPlane.D };
            float[] light = { pLight.X, pLight.Y, pLight.Z, pLight.W };
            float fDot = plane[0] * light[0] + plane[1] * light[1] + plane[2] * light[2] + plane[3] * light[3];
            BrumeMatrix matrix = new BrumeMatrix();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    matrix._m[i, j] = (i == j ? fDot : 0) - plane[i] * light[j];
            return matrix;
        }

        /// <summary>
        /// Scales points by the factor before this matrix applies.
        /// </summary>
        public void Scale(float pFactor)
        {
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                    _m[i, j] *= pFactor;
        }
    }

    public struct BrumeRay
    {
        public BrumeVector Pos;
        public BrumeVector Dir;

        public BrumeRay(BrumeVector pPos, BrumeVector pDir)
        {
            Pos = pPos;
            Dir = pDir;
        }
    }

    public struct BrumeBoundingBox
    {
        public BrumeVector Min;
        public BrumeVector Max;

        public BrumeBoundingBox(BrumeVector pMin, BrumeVector pMax)
        {
            Min = pMin;
            Max = pMax;
        }
    }
}
