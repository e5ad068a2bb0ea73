/*
 * Fallback viewer that satisfies IGeometry3DViewerControl without drawing anything: every update,
 * graphic and dispose call does nothing, GraphicView always returns null, and the remaining
 * properties only store what they are given.
 */
using System.Windows.Controls;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.UI.UI;

public partial class Geometry3DViewNotSupported : UserControl, IGeometry3DViewerControl
{
    public Geometry3DViewNotSupported()
    {
        InitializeComponent();
    }

	public void Dispose()
	{
	}

	public void UpdateViewAndEnvironment()
	{
	}


	public void UpdateView()
	{
	}

	public void SetGraphic(IGraphicView graphicView)
	{
	}

    public IDbGraphic? SelectedDbGraphic { get; set; }
    public IGraphicView GraphicView => null!;
    public IObjectWithDimensions? ObjectWithDimensions
    {
        get; 
        set;
    }

	public bool IsEditor { get; set; }
}
