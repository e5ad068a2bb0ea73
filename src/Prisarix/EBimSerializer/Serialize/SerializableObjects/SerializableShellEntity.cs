/*
 * Pairs a serializable mesh with a color. Both are required, and a null for either throws in the
 * constructor.
 */
namespace Prisarix.EBimSerializer.Serialize.SerializableObjects
{
    public sealed class SerializableShellEntity
    {
        public SerializableShellEntity (SerializableMesh mesh, Color color)
        {
            Guard.ThrowIf.Argument.IsNull (mesh, nameof (mesh));
            Guard.ThrowIf.Argument.IsNull (color, nameof (color));
            Mesh = mesh;
            Color = color;
        }

        public SerializableMesh Mesh { get; }
        public Color Color { get; }
    }
}
