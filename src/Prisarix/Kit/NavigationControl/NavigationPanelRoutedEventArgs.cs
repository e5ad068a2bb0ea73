using System.Windows;

namespace Prisarix.Kit.NavigationControl
{
    /// <summary>
    /// A routed event of the navigation panel that names the item it is about (a path button or
    /// an entry of its drop-down).
    /// </summary>
    public class NavigationPanelRoutedEventArgs : RoutedEventArgs
    {
        public NavigationPanelRoutedEventArgs(RoutedEvent routedEvent, INavigationItem navigationItem)
            : base(routedEvent)
        {
            NavigationItem = navigationItem;
        }

        public INavigationItem NavigationItem { get; }
    }
}
