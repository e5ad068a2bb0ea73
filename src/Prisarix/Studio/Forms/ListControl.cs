/*
 * Shows a collection of IItem objects as rows of a WinForms ListView hosted in a
 * ToolStripContainer, and keeps those rows in step with the collection. Assigning Items detaches
 * from any previous collection, builds one row for each accepted Tree.Item through CreateItem,
 * then listens to CollectionChanged to add, insert, remove, clear or rebuild rows. Each row is a
 * ListControlItem that follows its item's text, name, description and checked state until Free
 * releases it. Row selection flows back through _listView_ItemSelectionChanged into SelectedItem,
 * which raises SelectedItemChanged, and SwapItems edits the collection so that its change events
 * move the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Platform;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Studio.Forms
{
    public class ListControl : UserControl
    {
        #region Внутренний класс

        /// <summary>
        /// A ListView row bound to one IItem. Text, name and description follow the item through
        /// weak property-change listeners, while the checked state follows it through a direct
        /// CheckedChanged subscription that Free must remove.
        /// </summary>
        private class ListControlItem : ListViewItem, Prisarix.Platform.WeakEventManager.ICwWeakEventListener
        {
            /// <summary>
            /// The handler delegate is kept so that Free unsubscribes the same instance that Init
            /// subscribed.
            /// </summary>
            private EventHandler _checkedChangedEvent;
            private IItem _checkable;
            /// <summary>
            /// Re-entrancy flag: it is true while Checked is being copied from the item, so a
            /// nested CheckedChanged call during that copy is ignored.
            /// </summary>
            private bool _setChecked;

            #region Конструктор

            public ListControlItem(IItem item)
            {
                Item = item;
            }

            #endregion

            #region Элемент

            public IItem Item { get; set; }

            #endregion

            #region Инициализация события Checked

            /// <summary>
            /// Call once, after the row is created. It registers three weak listeners keyed by
            /// property name and, for checkable items only, copies the current IsChecked (null
            /// counts as unchecked) and subscribes to CheckedChanged.
            /// </summary>
            public void Init()
            {
                if (Item == null)
                    return;


                Prisarix.Platform.WeakEventManager.CwPropertyChangedEventManager.AddListener(Item, this, nameof(IItem.Text));
                Prisarix.Platform.WeakEventManager.CwPropertyChangedEventManager.AddListener(Item, this, nameof(IItem.Name));
                Prisarix.Platform.WeakEventManager.CwPropertyChangedEventManager.AddListener(Item, this, "Decsription");

                _checkable = Item.IsCheckable ? Item : null;
                if (_checkable != null)
                {
                    Checked = _checkable.IsChecked.GetValueOrDefault(false);
                    _checkedChangedEvent = _checkable_CheckedChanged;
                    _checkable.CheckedChanged += _checkedChangedEvent;
                }
            }

            #endregion

            #region Реализация интерфейса ICwWeakEventListener

            /// <summary>
            /// Returns true when the event came from the property-change manager with
            /// PropertyChangedEventArgs, and false otherwise. After Free has cleared Item, such
            /// events are still reported as handled but change nothing.
            /// </summary>
            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                if (managerType == typeof(Prisarix.Platform.WeakEventManager.CwPropertyChangedEventManager))
                {
                    var args = e as PropertyChangedEventArgs;
                    if (args != null)
                    {
                        if (Item == null)
                            return true;

                        if (args.PropertyName == nameof(IItem.Text))
                            _item_TextChanged();

                        if (args.PropertyName == nameof(IItem.Name))
                            _item_NameChanged();

                        if (args.PropertyName == "Decsription")
                            _item_DecsriptionChanged();

                        return true;
                    }
                }

                return false;
            }

            #endregion

            #region Обработчики событий

            private void _checkable_CheckedChanged(object sender, EventArgs eventArgs)
            {
                if (_setChecked)
                {
                    return;
                }

                _setChecked = true;
                Checked = _checkable.IsChecked.GetValueOrDefault(false);
                _setChecked = false;
            }

            private void _item_DecsriptionChanged()
            {
                ToolTipText = Item.Description;
            }

            private void _item_NameChanged()
            {
                Name = Item.Name;
            }

            private void _item_TextChanged()
            {
                Text = Item.Text;
            }

            #endregion

            #region Free

            /// <summary>
            /// Drops only the CheckedChanged subscription and clears Item. The weak listeners stay
            /// registered, and the null check in ReceiveWeakEvent makes their later calls do
            /// nothing.
            /// </summary>
            public void Free()
            {
                if (Item == null)
                    return;

                if (Item.IsCheckable)
                    Item.CheckedChanged -= _checkedChangedEvent;

                Item = null;
            }

            #endregion
        }

        #endregion

        #region Поля

        /// <summary>
        /// Holds the current selection as IItem objects. Both SelectedItem and SelectedItems
        /// rewrite it.
        /// </summary>
        private readonly List<IItem> _selectedItems = new List<IItem>();

        /// <summary>
        /// Both caches start with the Unknown image at index 0, which CreateItem uses as the
        /// default ImageIndex when an item has no image.
        /// </summary>
        private readonly ImageListCache _imagesSmall;
        private readonly ImageListCache _imagesLarge;

        private System.Windows.Forms.ImageList _smallImageList;
        private System.Windows.Forms.ImageList _largeImageList;

        private Tree.IItemCollection<IItem> _itemCollection;
        /// <summary>
        /// The handler is stored once so that Init and Free add and remove the same delegate
        /// instance.
        /// </summary>
        private readonly EventHandler<Tree.ItemCollectionChangeEventArgs> _collectoinChangeEvent;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader _textColumnHeader;

        private IItem _selectedItem;

        private bool showImages = true;

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because it creates the two ImageList objects that
        /// the caches wrap.
        /// </summary>
        public ListControl()
        {
            InitializeComponent();
            _imagesSmall = new ImageListCache(_smallImageList);
            _imagesSmall.Add(ImageCache.GetImage(Images.Unknown));
            _imagesLarge = new ImageListCache(_largeImageList);
            _imagesLarge.Add(ImageCache.GetImage(Images.Unknown));
            _collectoinChangeEvent = CollectionChanged;
        }

        /// <summary>
        /// Панель инструментов для добавления своих элементов
        /// </summary>
        public ToolStripContainer ToolBar { get; private set; }

        /// <summary>
        /// Панель инструментов для добавления своих элементов
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolStripContainer ToolStripContainer => ToolBar;

        /// <summary>
        /// Получить ListView
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public System.Windows.Forms.ListView ListView { get; private set; }

        /// <summary>
        /// Коллекция элементов
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Tree.IItemCollection<IItem> Items
        {
            get => _itemCollection;
            // Detaches from and clears the old collection before binding the new one. Assigning
            // null leaves the list empty and unbound.
            set
            {
                Free();
                _itemCollection = value;
                Init();
            }
        }

        /// <summary>
        /// Fills rows from any sequence without binding to it: only the rows are cleared, and any
        /// bound collection keeps sending its change events. Elements that are not Tree.Item are
        /// skipped.
        /// </summary>
        public void SetItems(IEnumerable<IItem> items)
        {
            ClearList();
            foreach (var item in items)
            {
                if (item is Tree.Item)
                    AddItem(item as Tree.Item);
            }
        }

        /// <summary>
        /// Выделить первый элемент
        /// </summary>
        public void SelectFirstItem()
        {
            if (ListView.Items.Count > 0)
                ListView.Items[0].Selected = true;
        }

        #region Приватные методы

        /// <summary>
        /// Fills the rows before subscribing, so the list reflects the collection's state at the
        /// moment of binding.
        /// </summary>
        private void Init()
        {
            if (_itemCollection == null)
                return;

            FillList();
            _itemCollection.CollectionChanged += _collectoinChangeEvent;
        }

        private void FillList()
        {
            // Batches the additions so the ListView redraws once instead of once per row.
            ListView.BeginUpdate();
            foreach (IItem item in _itemCollection)
            {
                if (item is Tree.Item)
                    AddItem(item as Tree.Item);
            }

            ListView.EndUpdate();
        }

        #endregion

        #region Освобождение ресурсов

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public void Free()
        {
            // With no bound collection this does nothing, so rows added only through SetItems are
            // left in place.
            if (_itemCollection == null)
                return;

            ClearList();
            _itemCollection.CollectionChanged -= _collectoinChangeEvent;
            _itemCollection = null;
        }

        /// <summary>
        /// Очистка списка
        /// </summary>
        public void ClearList()
        {
            // Each row is freed before the rows are cleared, so no CheckedChanged subscription
            // outlives its row. Every row is expected to be a ListControlItem.
            foreach (ListControlItem item in ListView.Items)
                item.Free();

            ListView.Items.Clear();
        }

        #endregion

        /// <summary>
        /// Фильтр для добавления элементов
        /// </summary>
        public Predicate<IItem> Filter { get; set; }

        #region Операции над элементами

        private void AddItem(Tree.Item item)
        {
            // An item rejected by Filter gets no row, which is why row positions and collection
            // indices can differ.
            if (Filter != null && !Filter(item))
                return;

            var newItem = CreateItem(item);
            ListView.Items.Add(newItem);
        }

        private void InsertItem(int index, Tree.Item item)
        {
            // The row position counts only the earlier collection elements that have a row.
            if(Filter != null && !Filter(item)) 
                return;

            var newItem = CreateItem(item);
            var position = 0;
            // Example: the collection is [a, b, c, d], b is filtered out and d is inserted at
            // index 3. The loop finds rows for a and c, so the new row goes to position 2.
            for (var k = 0; k < index; k++)
            {
                if (FindListItem(_itemCollection[k]) != null)
                    position++;
            }

            ListView.Items.Insert(position, newItem);
        }

        /// <summary>
        /// A linear scan comparing references. It returns null for a null item or for an item that
        /// has no row, such as a filtered one.
        /// </summary>
        private ListControlItem FindListItem(IItem item)
        {
            if (item == null)
                return null;

            foreach (ListControlItem i in ListView.Items)
            {
                if (i.Item == item)
                    return i;
            }

            return null;
        }

        /// <summary>
        /// Removing an item that has no row does nothing.
        /// </summary>
        private void RemoveItem(IItem item)
        {
            var listItem = FindListItem(item);
            if (listItem == null)
                return;

            listItem.Free();
            ListView.Items.Remove(listItem);
        }

        /// <summary>
        /// A full rebuild. It reapplies Filter and the current ShowGroups setting to every item.
        /// </summary>
        private void RefreshList()
        {
            ClearList();
            FillList();
        }

        /// <summary>
        /// Builds and initialises a row for an item. The image comes from
        /// ItemCompositeSingleImage.Image when that is set, otherwise from the first entry of
        /// Images, and with neither the Unknown image at index 0 stays.
        /// </summary>
        protected virtual ListViewItem CreateItem(Tree.Item item)
        {
            var result = new ListControlItem(item)
            {
                ImageIndex = 0
            };
            Enum image = null;

            if (item is Tree.ItemCompositeSingleImage i && i.Image != null)
            {
                image = i.Image;
            }
            else
            {
                image = item.Images.FirstOrDefault();
            }

            if (image != null)
            {
                // The index returned by the small cache serves both views, because ImageIndex
                // addresses the small and the large list alike, so both caches must receive every
                // image in the same order.
                result.ImageIndex = _imagesSmall.Add(CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(image).BitmapSourceToBitmap());
                _imagesLarge.Add(CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(image).BitmapSourceToBitmap());
            }

            result.Text = item.Text;
            result.Name = item.Name;
            result.ToolTipText = item.Description;

            // Groups are assigned only while the row is being created. Switching ShowGroups on
            // later does not regroup existing rows until a refresh.
            if (ShowGroups)
                result.Group = GetGroup(item.Category);

            // Init runs last, so the weak listeners and the checked state are attached to a fully
            // configured row.
            result.Init();

            return result;
        }

        private ListViewGroup GetGroup(string category)
        {
            // Groups are looked up by their key. A missing category gets a new group whose key and
            // header are both the category string.
            var group = ListView.Groups[category];
            if (group == null)
            {
                group = new ListViewGroup(category, category);
                ListView.Groups.Add(group);
            }
            return group;
        }

        private void CollectionChanged(object sender, Tree.ItemCollectionChangeEventArgs eventArgs)
        {
            // Add and Insert handle only Tree.Item elements, as FillList does. Remove accepts any
            // IItem, because RemoveItem simply finds no row for one that was never added.
            switch (eventArgs.Action)
            {
                case Tree.ItemCollectionChangeAction.Add:
                    if (eventArgs.Element is Tree.Item)
                    {
                        AddItem(eventArgs.Element as Tree.Item);
                    }

                    break;
                case Tree.ItemCollectionChangeAction.Remove:
                    RemoveItem(eventArgs.Element);
                    break;
                case Tree.ItemCollectionChangeAction.Clear:
                    ClearList();
                    break;
                case Tree.ItemCollectionChangeAction.Insert:
                    if (eventArgs.Element is Tree.Item)
                    {
                        InsertItem(eventArgs.Index, eventArgs.Element as Tree.Item);
                    }

                    break;
                case Tree.ItemCollectionChangeAction.Refresh:
                    RefreshList();
                    break;
            }
        }

        #endregion

        #region Операции над коллекцией

        /// <summary>
        /// Swaps two elements through Remove and Insert calls on the collection, and the subscribed
        /// CollectionChanged mirrors each step in the rows. With list semantics, where Remove takes
        /// the first occurrence, [a, b, c, d] swapped at 1 and 3 becomes [a, b, c], then [a, b, c,
        /// b], then [a, c, b], then [a, d, c, b].
        /// </summary>
        public void SwapItems(int index1, int index2)
        {
            var o1 = _itemCollection[index1];
            var o2 = _itemCollection[index2];

            if (index1 < index2)
            {
                _itemCollection.Remove(o2);
                _itemCollection.Insert(index2, o1);
                _itemCollection.Remove(o1);
                _itemCollection.Insert(index1, o2);
            }
            else
            {
                _itemCollection.Remove(o1);
                _itemCollection.Insert(index1, o2);
                _itemCollection.Remove(o2);
                _itemCollection.Insert(index2, o1);
            }
        }

        #endregion

        private void _listView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The row from the event is mapped back to its IItem, and the SelectedItem setter does
            // the rest.
            SelectedItem = ((ListControlItem)e.Item).Item;
        }

        /// <summary>
        /// Событие происходит при смене позиции курсора в списке
        /// </summary>
        public event EventHandler SelectedItemChanged;

        #region Выделенный элемент

        /// <summary>
        /// Выделенный элемент
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                // The equality guard stops the loop that starts when the row is selected below:
                // the ListView raises ItemSelectionChanged, which sets the same value again and so
                // ends here.
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    _selectedItems.Clear();
                    if (value != null)
                        _selectedItems.Add(value);
                    // Listeners are notified before the matching row is selected, so during the
                    // event the ListView selection may still show the previous row.
                    OnSelectedItemChanged();
                    var lvi = FindListItem(_selectedItem);
                    if (lvi != null && !lvi.Selected)
                        lvi.Selected = true;
                }
            }
        }

        /// <summary>
        /// Коллекция выделенных элементов
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<IItem> SelectedItems
        {
            get => _selectedItems;
            // Keeps only items that have a row, without duplicates, and makes the first of them
            // SelectedItem without going through its setter. A null value clears the list but
            // raises no event.
            set
            {
                _selectedItems.Clear();
                if (value != null)
                {
                    foreach (var item in value)
                    {
                        var lvi = FindListItem(item);
                        // Selecting a row can re-enter the SelectedItem setter through
                        // _listView_ItemSelectionChanged, which rewrites _selectedItems, so the
                        // Contains check keeps the item from being added twice.
                        if (lvi != null && !lvi.Selected)
                            lvi.Selected = true;
                        if (lvi != null && !_selectedItems.Contains(item))
                            _selectedItems.Add(item);
                    }

                    if (_selectedItems.Count > 0)
                        _selectedItem = _selectedItems[0];

                    OnSelectedItemChanged();
                }
            }
        }

        protected virtual void OnSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Показывать группы
        /// </summary>
        public bool ShowGroups
        {
            get => ListView.ShowGroups;
            set => ListView.ShowGroups = value;
        }

        public SortOrder Sorting
        {
            get => ListView.Sorting;
            set => ListView.Sorting = value;
        }

        /// <summary>
        /// Показывать иконки
        /// </summary>
        public bool ShowImages
        {
            get => showImages;
            // Turning images off only detaches the image lists from the ListView. The caches keep
            // their images, so turning them back on restores the icons at the same indices.
            set
            {
                showImages = value;
                if (showImages)
                {
                    ListView.LargeImageList = _largeImageList;
                    ListView.SmallImageList = _smallImageList;
                }
                else
                {
                    ListView.LargeImageList = null;
                    ListView.SmallImageList = null;
                }
            }
        }

        /// <summary>
        /// Тест на попадание
        /// </summary>
        public IItem HitTest(int x, int y)
        {
            // Returns null when no row lies at the given client coordinates.
            var hitTestResult = ListView.HitTest(x, y);
            return ((ListControlItem)hitTestResult.Item)?.Item;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the two ImageList objects created in
            // InitializeComponent.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Код генерируемый конструктором

        /// <summary>
        /// The ListView is docked inside the ContentPanel of ToolBar, and extensions place their
        /// tool strips in that container's top panel. MultiSelect is false, so at most one row is
        /// selected at a time.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _largeImageList = new System.Windows.Forms.ImageList(components);
            _smallImageList = new System.Windows.Forms.ImageList(components);
            ListView = new System.Windows.Forms.ListView();
            _textColumnHeader = new System.Windows.Forms.ColumnHeader();
            ToolBar = new System.Windows.Forms.ToolStripContainer();
            ToolBar.ContentPanel.SuspendLayout();
            ToolBar.SuspendLayout();
            SuspendLayout();
            //
            // _largeImageList
            //
            _largeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            _largeImageList.ImageSize = new System.Drawing.Size(32, 32);
            _largeImageList.TransparentColor = System.Drawing.Color.Transparent;
            //
            // _smallImageList
            //
            _smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            _smallImageList.ImageSize = new System.Drawing.Size(16, 16);
            _smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            //
            // ListView
            //
            ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { _textColumnHeader });
            ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            ListView.HideSelection = false;
            ListView.LargeImageList = _largeImageList;
            ListView.Location = new System.Drawing.Point(0, 0);
            ListView.MultiSelect = false;
            ListView.Name = nameof(ListView);
            ListView.ShowGroups = false;
            ListView.ShowItemToolTips = true;
            ListView.Size = new System.Drawing.Size(321, 205);
            ListView.SmallImageList = _smallImageList;
            ListView.TabIndex = 1;
            ListView.UseCompatibleStateImageBehavior = false;
            ListView.ItemSelectionChanged +=
                new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(
                    _listView_ItemSelectionChanged);
            //
            // _textColumnHeader
            //
            _textColumnHeader.Text = Prisarix.Platform.Localization.LocalizationManager.Localize(Prisarix.PlatformLocalizationDictionary.Name);
            _textColumnHeader.Width = 150;
            //
            // ToolBar
            //
            // 
            // ToolBar.ContentPanel
            // 
            ToolBar.ContentPanel.Controls.Add(ListView);
            ToolBar.ContentPanel.Size = new System.Drawing.Size(321, 205);
            ToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
            ToolBar.Location = new System.Drawing.Point(0, 0);
            ToolBar.Name = nameof(ToolBar);
            ToolBar.Size = new System.Drawing.Size(321, 230);
            ToolBar.TabIndex = 2;
            ToolBar.Text = "toolStripContainer1";
            //
            // ListControl
            //
            Controls.Add(ToolBar);
            Name = "ListControl";
            Size = new System.Drawing.Size(321, 230);
            ToolBar.ContentPanel.ResumeLayout(false);
            ToolBar.ResumeLayout(false);
            ToolBar.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
