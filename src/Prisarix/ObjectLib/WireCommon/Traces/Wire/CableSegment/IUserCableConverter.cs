/*
 * Runs a conversion that takes no input and returns nothing.
 */
namespace Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;

public interface IUserCableConverter
{
    void Convert();
}
