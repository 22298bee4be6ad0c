// Stand-in for iOS's CoreAnimation layer and 3D transform, so that the library runs off the
// device. None of it is iOS.
using System.Numerics;

namespace CoreAnimation
{
    /// <summary>
    /// A 4x4 transform matrix; each step is applied before the transform it is called on.
    /// </summary>
    public struct CATransform3D
    {
        private Matrix4x4 matrix;

        public static CATransform3D Identity => new CATransform3D { matrix = Matrix4x4.Identity };

        /// <summary>
        /// The perspective term.
        /// </summary>
        public nfloat m34
        {
            get => matrix.M34;
            set => matrix.M34 = (float)value;
        }

        public CATransform3D Scale(nfloat x, nfloat y, nfloat z)
        {
            return new CATransform3D { matrix = Matrix4x4.CreateScale((float)x, (float)y, (float)z) * matrix };
        }

        public CATransform3D Rotate(nfloat angle, nfloat x, nfloat y, nfloat z)
        {
            var axis = Vector3.Normalize(new Vector3((float)x, (float)y, (float)z));
            return new CATransform3D { matrix = Matrix4x4.CreateFromAxisAngle(axis, (float)angle) * matrix };
        }
    }

    public class CALayer
    {
        public CATransform3D Transform { get; set; } = CATransform3D.Identity;
        public bool MasksToBounds { get; set; }
        public nfloat CornerRadius { get; set; }
        public nfloat BorderWidth { get; set; }
    }
}
