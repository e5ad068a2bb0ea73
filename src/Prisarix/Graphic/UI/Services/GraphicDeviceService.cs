/*
 * Tests SharpDX support by creating and disposing a Helix EffectsManager, and treats any exception
 * as no support.
 */
using HelixToolkit.SharpDX.Core;
using Prisarix.Utils;

namespace Prisarix.Graphic.UI.Services;

[Component]
public class GraphicDeviceService : IGraphicDeviceService
{
    private bool? _isSharpDXSupported;

    /// <summary>
    /// Null means not yet probed; the first read stores the result, and later reads return the
    /// stored value without probing again.
    /// </summary>
    public bool IsSharpDXSupported => _isSharpDXSupported ?? (_isSharpDXSupported = IsDirectXSupported()).Value;

    private bool IsDirectXSupported()
    {
        try
        {
            using var effectsManager = new EffectsManager();
        }
        catch
        {
            return false;
        }

        return true;
    }
}
