/*
 * Pairs a property grid with a read-only 3D viewer that shows the graphic of the selected item.
 * Setting SelectedItem, editing a property or refreshing the grid all end in RedrawView, which
 * passes the item's object to the viewer. Dispose releases the viewer and clears its reference.
 */
using System;
using System.Windows.Controls;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.UI;
using Prisarix.Graphic.UI.Services;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.Data.Forms.WPF;

/// <summary>
/// Логика взаимодействия для DbGraphicPropertyPageControl.xaml
/// </summary>
public sealed partial class DbGraphicPropertyPageControl : UserControl, IDisposable
{
    private IItemObject _selectedItem;

    public IGeometry3DViewerControl GraphicControl { get; private set; } =
        CwPlatform.ResolveNotNull<IGeometry3DViewerControlResolver>()
            .Resolve(viewerControl => { viewerControl.IsEditor = false; });

    public DbGraphicPropertyPageControl()
    {
        InitializeComponent();
        // Any edit in the grid triggers a redraw, so the viewer follows the changed values.
        PropertyGridView.PropertyValueChanged += (_, _) => RedrawView();
    }

    public PropertyGridView PropertyGridView => _propertyGrid;

    public IItemObject SelectedItem
    {
        get => _selectedItem;
        set
        {
            _selectedItem = value;
            _propertyGrid.Select(_selectedItem);
            RedrawView();
        }
    }

    public void RedrawView()
    {
        // With no selected item, the viewer keeps showing whatever it showed last.
        if (_selectedItem != null)
        {
            // An object that is not an IDbGraphicProvider yields null here, which clears both
            // viewer properties.
            var graphicObject = _selectedItem.Object as IDbGraphicProvider;
            GraphicControl.ObjectWithDimensions = graphicObject;
            GraphicControl.SelectedDbGraphic = graphicObject?.Db3dView;
        }
    }

    public void Dispose()
    {
        GraphicControl?.Dispose();
        // Clearing the reference turns a repeated Dispose into a no-op through the null check
        // above.
        GraphicControl = null;
    }

    public void RefreshPropertyGrid()
    {
        _propertyGrid?.RefreshPropertyGrid();
        RedrawView();
    }
}
