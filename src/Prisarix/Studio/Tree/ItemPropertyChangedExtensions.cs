namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Raises <see cref="System.ComponentModel.INotifyPropertyChanged.PropertyChanged"/> of an item
    /// known only by its interface.
    /// </summary>
    public static class ItemPropertyChangedExtensions
    {
        /// <summary>
        /// Tells the listeners of <paramref name="item"/> that <paramref name="propertyName"/>
        /// changed. Only an <see cref="Item"/> can raise its event this way; any other item (and
        /// null) is left as it is.
        /// </summary>
        public static void InvokePropertyChanged(this IItem item, string propertyName)
        {
            if (item is Item raisingItem)
            {
                raisingItem.InvokePropertyChanged(propertyName);
            }
        }
    }
}
