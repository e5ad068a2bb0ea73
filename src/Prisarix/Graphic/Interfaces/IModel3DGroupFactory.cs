/*
 * Builds a WPF Model3DGroup from an IGraphicView.
 */
using System.Windows.Media.Media3D;

namespace Prisarix.Graphic.Interfaces;

public interface IModel3DGroupFactory
{
    Model3DGroup Create(IGraphicView graphicView);
}
