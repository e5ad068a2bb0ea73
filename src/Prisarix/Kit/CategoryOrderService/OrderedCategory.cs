/*
 * Holds a serializable name and order for a category, raising PropertyChanged when Order is
 * assigned but not when Name is.
 */
using System.ComponentModel;
using Prisarix.Studio.Reflection;

namespace Prisarix.Kit.CategoryOrderService
{
    [ItemSerializable(Name = "OrderedCategory")]
    public sealed class OrderedCategory : INotifyPropertyChanged
    {
        [ItemPropertySerializable]
        public string Name { get; set; }

        [ItemPropertySerializable]
        public int Order
        {
            get => _order;
            // The event fires on every assignment, even when the new order equals the old one.
            set
            {
                _order = value;
                OnPropertyChanged(nameof(Order));
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private int _order;
    }
}
