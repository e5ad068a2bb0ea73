/*
 * Immutable record pairing a joint object with the rotation matrix that places it and the joint
 * branches it was matched against. JointInsertionMatrixItem wraps it for display in a tree.
 */
using Prisarix.Acad.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Матрица вставки соединения.
    /// </summary>
    public sealed class JointInsertionMatrix
    {
        /// <inheritdoc />
        public JointInsertionMatrix(IAutoOrientedObject jointObject, Matrix3d rotationMatrix, JointBranches branches)
        {
            Guard.ThrowIf.Argument.IsNull(jointObject, nameof(jointObject));
            Guard.ThrowIf.Argument.IsNull(rotationMatrix, nameof(rotationMatrix));
            JointObject = jointObject;
            RotationMatrix = rotationMatrix;
            // Only the joint object and the matrix are guarded; branches is stored as given.
            Branches = branches;
        }
        /// <summary>
        /// JointObject.
        /// </summary>
        public IAutoOrientedObject JointObject { get; }

        /// <summary>
        /// RotationMatrix.
        /// </summary>
        public Matrix3d RotationMatrix { get; }

        /// <summary>
        /// Branches.
        /// </summary>
        public JointBranches Branches { get; }
    }
}
