namespace Prisarix.EBimSerializer.Serialize.Converters
{
    /// <summary>
    /// A profile converter as the profile serializer holds it: its ConvertTo and ConvertFrom of
    /// <see cref="IProfileConverter{T1,T2}"/> are called by name.
    /// </summary>
    public interface IBaseProfileConverter
    {
    }
}
