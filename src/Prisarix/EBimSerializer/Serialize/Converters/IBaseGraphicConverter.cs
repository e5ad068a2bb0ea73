namespace Prisarix.EBimSerializer.Serialize.Converters
{
    /// <summary>
    /// A graphic converter as the graphic serializer holds it: its ConvertTo and ConvertFrom of
    /// <see cref="IGraphicConverter{T1,T2}"/> are called by name.
    /// </summary>
    public interface IBaseGraphicConverter
    {
    }
}
