namespace Prisarix.Xceed.Wpf.Toolkit.ColorPicker.Implementation;

/// <summary>
/// The colour picker as the editor of a colour value in a grid cell or a property row: it stays
/// closed until the user opens it, and lays itself out to the width of its cell.
/// </summary>
public class ColorEditor : ColorPicker
{
    public ColorEditor()
    {
        HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
    }
}
