using System.IO;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Writes a <see cref="Scene"/> to a stream and reads it back.
/// </summary>
public interface ISceneSerializer
{
    /// <summary>
    /// Serializes <paramref name="scene"/> into <paramref name="destination"/>.
    /// </summary>
    /// <param name="scene">Scene to serialize.</param>
    /// <param name="destination">Stream the scene is written to.</param>
    void Serialize(Scene scene, Stream destination);

    /// <summary>
    /// Deserializes a <see cref="Scene"/> from <paramref name="source"/>.
    /// </summary>
    /// <param name="source">Stream the serialized scene is read from.</param>
    /// <returns>Deserialized scene.</returns>
    Scene Deserialize(Stream source);
}
