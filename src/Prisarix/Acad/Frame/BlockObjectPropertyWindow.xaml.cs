/*
 * Dialog that shows a block object's records in a property grid tab view. Each record gets a value
 * provider keyed by its record name before the object is selected into the grid.
 */
using Prisarix.Acad.Objects;
using Prisarix.Studio.WPF.PropertyGrid;
using System;
using System.Windows;

namespace Prisarix.Acad.Frame;

public sealed partial class BlockObjectPropertyWindow
{
	private PropertyGridTabView Upp => _upp ?? throw new NullReferenceException();

	public BlockObjectPropertyWindow()
	{
		InitializeComponent();
		// Must follow InitializeComponent, since Upp throws until the XAML field _upp is set.
		Upp.ParentForm = this;
	}

	public void SetData(AcadBlockObject blObj)
	{
		var o = new BlockObjectItemObject(blObj);
		foreach (var p in o.ItemPropertes)
			p.TypeConverter = new FramePropertyValuesProvider(p.BlockObject.RecordName);
		Upp.SelectObject(o);
	}

	private void OkButtonClick(object sender, RoutedEventArgs e)
	{
		DialogResult = true;
		Close();
	}
}
