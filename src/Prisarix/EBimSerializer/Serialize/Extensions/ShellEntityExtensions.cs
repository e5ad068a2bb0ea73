/*
 * Converts a ShellEntity to and from SerializableShellEntity by converting its mesh through
 * MeshExtensions and passing the color along unchanged.
 */
using Prisarix.EBimSerializer.Serialize.SerializableObjects;

namespace Prisarix.EBimSerializer.Serialize.Extensions
{
    public static class ShellEntityExtensions
    {
        public static SerializableShellEntity ToSerializableShellEntity (this ShellEntity shellEntity)
        {
            // The mesh conversion rejects a null mesh through its own guard.
            return new SerializableShellEntity (shellEntity.Mesh.ToSerializableMesh (), shellEntity.Color);
        }

        public static ShellEntity ToShellEntity (this SerializableShellEntity serializableShellEntity)
        {
            return new ShellEntity (serializableShellEntity.Mesh.ToMesh (), serializableShellEntity.Color);
        }
    }
}
