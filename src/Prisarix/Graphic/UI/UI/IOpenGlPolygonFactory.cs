/*
 * Produces a list of SharpGL polygons from an IGraphicView for OpenGL rendering.
 */
using System.Collections.Generic;
using Prisarix.Graphic.Interfaces;
using SharpGL.SceneGraph.Primitives;

namespace Prisarix.Graphic.UI.UI;

public interface IOpenGlPolygonFactory
{
    List<Polygon> Create(IGraphicView graphicView);
}
