/*
 * Keeps the breadcrumb path from the root item to the open folder as an observable list, and
 * exposes values derived from its last element. Every add or remove on the path raises change
 * notifications for CurrentListViewItems, IsCurrentFolderTreeView and LastFolder, so bindings
 * refresh after each step. GoNext, GoBack and GoTo change the path only by appending to its end or
 * removing from its end.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Prisarix.Kit.NavigationControl;
using System.Linq;

namespace Prisarix.Controls.UI.NavigationControl
{
    internal class NavigationControlViewModel : INotifyPropertyChanged
    {
        public ObservableCollection<INavigationItem> SelectionItemsPath { get; } = new ObservableCollection<INavigationItem>();
        public NavigationControlViewModel()
        {
            // The root constructor chains to this one, so these handlers are attached before the
            // root is added and that first Add already notifies.
            SelectionItemsPath.CollectionChanged += (sender, args) => OnPropertyChanged("CurrentListViewItems");
            SelectionItemsPath.CollectionChanged += (sender, args) => OnPropertyChanged("IsCurrentFolderTreeView");
            SelectionItemsPath.CollectionChanged += (sender, args) => OnPropertyChanged("LastFolder");
        }

        public NavigationControlViewModel(INavigationItem root) : this()
        {
            Root = root;
            SelectionItemsPath.Add(Root);
        }

        public INavigationItem Root { get; }

        public INavigationCollection<INavigationItem> CurrentListViewItems
        {
            get
            {
                // Null when the path is empty or the last folder is not a list-view item.
                return (LastFolder as INavigationListViewItem)?.Children;
            }
        }
       
        public INavigationItem LastFolder
        {
            get
            {
                return SelectionItemsPath.LastOrDefault();
            }
        }

     
        public bool IsCurrentFolderTreeView
        {
            get
            {
                return LastFolder is INavigationTreeViewItem;
            }
        }
     
        public INavigationItem LastSelectedItem { get; set; }        
              

        public void GoNext()
        {
            // A null selection leaves the path unchanged.
            if(LastSelectedItem != null)
                SelectionItemsPath.Add(LastSelectedItem);
        }

        public void GoBack()
        {
            // Keeps the root: when the path has a single entry, it is left unchanged.
            if (SelectionItemsPath.Count == 1) 
                return;

            SelectionItemsPath.Remove(SelectionItemsPath.Last());
        }

        public void GoBack(INavigationItem navigationItem)
        {
            // Removes entries from the end until the given item is last, comparing by reference;
            // for example, [Root, A, B, C] with A gives [Root, A].
            while (SelectionItemsPath.Last() != navigationItem)
                SelectionItemsPath.Remove(SelectionItemsPath.Last());
        }

        public void GoTo(INavigationItem navigationItem)
        {
            if (navigationItem == null)
                return;

            // Removes entries until the item's Folder is last, then appends the item: [Root, A, B]
            // and an item C whose Folder is A gives [Root, A, C]. If the Folder is not in the
            // path, the path is emptied and C becomes its only entry.
            while (SelectionItemsPath.Count>0 && SelectionItemsPath.Last() != navigationItem.Folder)
                SelectionItemsPath.Remove(SelectionItemsPath.Last());

            SelectionItemsPath.Add(navigationItem);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
