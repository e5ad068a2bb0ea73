/*
 * Picks which 3D viewer control to create. It returns the SharpDX-based Geometry3DViewerControl
 * only on Windows when the device service reports SharpDX support, and otherwise returns the
 * OpenGL control. The overload that takes a callback creates the control the same way, runs the
 * callback on it, then returns it.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Graphic.UI.UI;
using Prisarix.Utils;

namespace Prisarix.Graphic.UI.Services;

[Component]
public sealed class Geometry3DViewControlResolver : IGeometry3DViewerControlResolver
{
    [NotNull] private readonly IGraphicDeviceService _graphicDeviceService;

    public Geometry3DViewControlResolver([NotNull] IGraphicDeviceService graphicDeviceService)
    {
        Guard.ThrowIf.Argument.IsNull(graphicDeviceService);
        _graphicDeviceService = graphicDeviceService;
    }

    public IGeometry3DViewerControl Resolve()
    {
        // The OS test comes first and || short-circuits, so SharpDX support is probed only on
        // Windows.
        return OS.CurrentOS != OsType.Windows || _graphicDeviceService.IsSharpDXSupported is false
            ? new OpenGlGeometry3DViewControl()
            : new Geometry3DViewerControl();
    }
    
    public IGeometry3DViewerControl Resolve([NotNull] Action<IGeometry3DViewerControl> configureControl)
    {
        Guard.ThrowIf.Argument.IsNull(configureControl);
        
        var geometry3DViewerControl = Resolve();
        
        configureControl(geometry3DViewerControl);

        return geometry3DViewerControl;
    }
}
