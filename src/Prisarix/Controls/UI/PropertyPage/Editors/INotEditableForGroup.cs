namespace Prisarix.Controls.UI.PropertyPage.Editors
{
    /// <summary>
    /// Marks a property editor that edits the value of one object only: when the property grid
    /// shows objects of several types at once, a property with such an editor is not offered for
    /// editing.
    /// </summary>
    public interface INotEditableForGroup
    {
    }
}
