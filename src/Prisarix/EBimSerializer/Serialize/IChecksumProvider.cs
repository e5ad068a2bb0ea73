/*
 * Lets an object report an integer checksum; the profile and graphic interfaces both extend it.
 */
namespace Prisarix.EBimSerializer.Serialize
{
    public interface IChecksumProvider
    {
        int GetChecksum();
    }
}
