/*
 * A single flag, SendCheckEvents, that implementers must expose as both readable and writable.
 */
namespace Prisarix.Piping.Common;

public interface ICommonDeviceCreator
{
    bool SendCheckEvents { get; set; }
}
