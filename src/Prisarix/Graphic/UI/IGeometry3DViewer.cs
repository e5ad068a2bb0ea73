/*
 * A 3d viewer exposes its graphic view and an editor flag; the control adds disposal, setting the
 * graphic, refresh calls and the selected graphic.
 */
using System;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.UI
{
    public interface IGeometry3DViewer
    {
        IGraphicView GraphicView { get; }
        bool IsEditor { get; set; }
    }

    public interface IGeometry3DViewerControl : IDisposable, IGeometry3DViewer
    {
        void UpdateViewAndEnvironment();
        void UpdateView();
        void SetGraphic(IGraphicView graphicView);
        IDbGraphic SelectedDbGraphic { get; set; }
        IObjectWithDimensions ObjectWithDimensions { get; set; }
    }
}
