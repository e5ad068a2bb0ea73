/*
 * Reports whether the SharpDX rendering path can be used.
 */
namespace Prisarix.Graphic.UI.Services;

public interface IGraphicDeviceService
{
    bool IsSharpDXSupported { get; }
}
