/*
 * A profile carries a color and, through IChecksumProvider, a checksum.
 */
namespace Prisarix.EBimSerializer.Serialize.Profiles
{
    public interface IEBimProfile : IChecksumProvider
    {
        Color Color { get; }
    }
}
