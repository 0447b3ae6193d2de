// Stand-in for Managed DirectX 1.1, namespace Microsoft.DirectX (Microsoft.DirectX.dll): vectors,
// matrices with the D3DX math, and GraphicsStream over the memory of a locked resource.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX
{
    public struct Vector2
    {
        public float X, Y;
        public Vector2(float valueX, float valueY) { X = valueX; Y = valueY; }
    }

    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float valueX, float valueY, float valueZ) { X = valueX; Y = valueY; Z = valueZ; }
    }

    /// <summary>Row-vector 4x4 matrix, as D3DX builds it.</summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix LookAtLH(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 z = Normalize(new Vector3(cameraTarget.X - cameraPosition.X, cameraTarget.Y - cameraPosition.Y, cameraTarget.Z - cameraPosition.Z));
            Vector3 x = Normalize(Cross(cameraUpVector, z));
            Vector3 y = Cross(z, x);
            return new Matrix { M11 = x.X, M12 = y.X, M13 = z.X, M21 = x.Y, M22 = y.Y, M23 = z.Y, M31 = x.Z, M32 = y.Z, M33 = z.Z,
                M41 = -Dot(x, cameraPosition), M42 = -Dot(y, cameraPosition), M43 = -Dot(z, cameraPosition), M44 = 1 };
        }

        public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float znearPlane, float zfarPlane)
        {
            float yScale = 1 / (float)Math.Tan(fieldOfViewY / 2);
            return new Matrix { M11 = yScale / aspectRatio, M22 = yScale, M33 = zfarPlane / (zfarPlane - znearPlane), M34 = 1,
                M43 = -znearPlane * zfarPlane / (zfarPlane - znearPlane) };
        }

        /// <summary>Scaling about a centre (along rotated axes), rotation about a centre, then translation.</summary>
        public static Matrix Transformation2D(Vector2 scalingCenter, float scalingRotation, Vector2 scaling, Vector2 rotationCenter, float rotation, Vector2 translation)
        {
            return Multiply(Translation(-scalingCenter.X, -scalingCenter.Y), RotationZ(-scalingRotation), Affine(scaling.X, 0, 0, scaling.Y, 0, 0),
                RotationZ(scalingRotation), Translation(scalingCenter.X, scalingCenter.Y), Translation(-rotationCenter.X, -rotationCenter.Y),
                RotationZ(rotation), Translation(rotationCenter.X, rotationCenter.Y), Translation(translation.X, translation.Y));
        }

        private static Matrix Affine(float m11, float m12, float m21, float m22, float m41, float m42)
        {
            return new Matrix { M11 = m11, M12 = m12, M21 = m21, M22 = m22, M33 = 1, M41 = m41, M42 = m42, M44 = 1 };
        }

        private static Matrix Translation(float x, float y) { return Affine(1, 0, 0, 1, x, y); }

        private static Matrix RotationZ(float angle)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            return Affine(c, s, -s, c, 0, 0);
        }

        private static unsafe Matrix Multiply(params Matrix[] factors)
        {
            Matrix result = factors[0];
            for (int f = 1; f < factors.Length; f++)
            {
                Matrix left = result, right = factors[f], product = default;
                float* a = &left.M11, b = &right.M11, p = &product.M11;
                for (int i = 0; i < 4; i++)
                    for (int j = 0; j < 4; j++)
                        for (int k = 0; k < 4; k++)
                            p[i * 4 + j] += a[i * 4 + k] * b[k * 4 + j];
                result = product;
            }
            return result;
        }

        private static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X); }

        private static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        private static Vector3 Normalize(Vector3 v)
        {
            float length = (float)Math.Sqrt(Dot(v, v));
            return new Vector3(v.X / length, v.Y / length, v.Z / length);
        }
    }

    /// <summary>
    /// Stream over the memory of a locked buffer (or a saved image): what is written goes straight
    /// into the owner's bytes, so it stays there after Unlock.
    /// </summary>
    public class GraphicsStream : Stream
    {
        private byte[] mData;
        private int mStart;
        private int mLength;
        private long mPosition;

        internal GraphicsStream(byte[] data, int start, int length)
        {
            mData = data;
            mStart = start;
            mLength = length;
        }

        public override bool CanRead => true;
        public override bool CanSeek => true;
        public override bool CanWrite => true;
        public override long Length => mLength;
        public override long Position { get => mPosition; set => mPosition = value; }

        public override void Flush() { }

        public override void SetLength(long value) { throw new NotSupportedException(); }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return mPosition = offset + (origin == SeekOrigin.Begin ? 0 : origin == SeekOrigin.Current ? mPosition : mLength);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            count = (int)Math.Max(0, Math.Min(count, mLength - mPosition));
            Buffer.BlockCopy(mData, mStart + (int)mPosition, buffer, offset, count);
            mPosition += count;
            return count;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (mPosition + count > mLength)
                throw new IOException("Write past the end of the locked range.");
            Buffer.BlockCopy(buffer, offset, mData, mStart + (int)mPosition, count);
            mPosition += count;
        }

        /// <summary>Writes a struct or an array of structs, byte for byte, at the position.</summary>
        public void Write(object value)
        {
            Array array = value as Array;
            int size = array != null ? array.Length * Marshal.SizeOf(array.GetType().GetElementType()) : Marshal.SizeOf(value);
            byte[] bytes = new byte[size];
            GCHandle handle = GCHandle.Alloc(value, GCHandleType.Pinned);
            try { Marshal.Copy(handle.AddrOfPinnedObject(), bytes, 0, size); }
            finally { handle.Free(); }
            Write(bytes, 0, size);
        }

        /// <summary>Reads one struct of the given type at the position.</summary>
        public object Read(Type returnType)
        {
            byte[] bytes = new byte[Marshal.SizeOf(returnType)];
            if (Read(bytes, 0, bytes.Length) < bytes.Length)
                throw new EndOfStreamException();
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try { return Marshal.PtrToStructure(handle.AddrOfPinnedObject(), returnType); }
            finally { handle.Free(); }
        }
    }

    public class DirectXException : Exception
    {
        public DirectXException(string message) : base(message) { }
    }
}
