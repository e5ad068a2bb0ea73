namespace Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles
{
    /// <summary>
    /// The serializable form of a model profile (a circle, a polyline ...); the profile serializer
    /// finds the converter of an object by its type.
    /// </summary>
    public interface ISerializableProfile
    {
    }
}
