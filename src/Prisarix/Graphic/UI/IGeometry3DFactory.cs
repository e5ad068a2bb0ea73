/*
 * Supplies Helix Toolkit SharpDX rendering pieces for a graphic view: its geometry, its material
 * color and a group model.
 */
using HelixToolkit.Wpf.SharpDX;
using HelixToolkit.SharpDX.Core;
using Prisarix.Graphic.Interfaces;
using SharpDX;

namespace Prisarix.Graphic.UI;

public interface IGeometry3DFactory
{
    Geometry3D Create(IGraphicView graphicView);
    
    Color4 GetMaterialColor(IGraphicView graphicView);
    
    GroupModel3D GetGroupModel3D(IGraphicView graphicView);
}
