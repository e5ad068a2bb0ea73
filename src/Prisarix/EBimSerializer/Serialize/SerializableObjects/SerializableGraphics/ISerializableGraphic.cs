namespace Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics
{
    /// <summary>
    /// The serializable form of a model graphic (a box, a cone, a line ...); the graphic serializer
    /// finds the converter of an object by its type.
    /// </summary>
    public interface ISerializableGraphic
    {
    }
}
