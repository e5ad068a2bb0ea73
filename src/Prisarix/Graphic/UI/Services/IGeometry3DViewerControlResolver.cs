/*
 * Creates a 3D viewer control, and can pass it to a configuration callback before returning it.
 */
using System;

namespace Prisarix.Graphic.UI.Services;

public interface IGeometry3DViewerControlResolver
{
    IGeometry3DViewerControl Resolve();
    IGeometry3DViewerControl Resolve(Action<IGeometry3DViewerControl> configureControl);
}
