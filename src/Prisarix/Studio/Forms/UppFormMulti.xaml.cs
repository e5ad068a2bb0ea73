using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prisarix;
using Prisarix.Common.Guard;
using Prisarix.Kit.ContextMenu;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.Studio.PropertyGrid;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF;
using Prisarix.Utils;
using Prisarix.Common.Extensions;

namespace Prisarix.Studio.Forms;

using System.Collections.Generic;

/// <summary>
/// Логика взаимодействия для UppFormMulti.xaml
/// </summary>
public partial class UppFormMulti : IMultiPropertyPage {
    private Type _typeDescriptor;
    private static readonly string AllText = LocalizationManager.Localize(PlatformLocalizationDictionary.All);

    #region Объекты

    /// <summary>
    /// Объект для отображения в PropertyGrid
    /// </summary>
    private class MultiPropGridItem : ItemCompositeSingleImage, IMultiPropertyGridItem {
        private const string AllName = "All";
        private const string CountTepmplateString = " ({0})";
        internal Object Object { get; set; }
        public override string Category { get {
            // Objects that supply their own category override the node's default one.
            IMultiPropPageCategorized categories=Object as IMultiPropPageCategorized;
            return categories == null ? base.Category : categories.Category;
        }}

        private GetTextForObjectDelegate getTextDelegate;
        private GetImageForObjectDelegate getImageDelegate;

        public void UpdateText() {
            // Without a delegate, the object's ToString is used.
            Text = getTextDelegate == null ? Object.ToString() : getTextDelegate(Object);
        }

        public void UpdateImage() {
            // Without a delegate, the image becomes null.
            Image = getImageDelegate?.Invoke(Object);
        }

        public MultiPropGridItem() : base(null) { }

        /// <summary>
        /// все объекты, включая обернутые экземпляры
        /// </summary>
        public IEnumerable<object> GetObjects() {
            // The node's own object comes first, then its children depth-first. Root and group
            // nodes have no Object, so they add only leaf objects.
            List<object> list = new List<object>();
            if (Object != null) {
                list.Add(Object);
            }
            foreach (MultiPropGridItem children in Children.OfType<MultiPropGridItem>()) {
                list.AddRange(children.GetObjects());
            }
            return list;
        }

        public static MultiPropGridItem Build(IEnumerable<object> objs,
            GetTextForTypeDelegate getTextForType = null,
            GetTextForObjectDelegate getTextForObject = null,
            GetImageForObjectDelegate getImageForObject=null) {

            MultiPropGridItem root = new MultiPropGridItem { Text = AllText, Name = AllName, Image = global::Prisarix.Studio.Images.Table};
            foreach (object o in objs) {
                IItemType itemType=ItemTypeBuilder.GetItemType(o.GetType());
                // Objects with the same item type name share one group node under the root.
                MultiPropGridItem typeRoot=root.Children[itemType.Name] as MultiPropGridItem;
                //множество элементов для каждого типа
                if (typeRoot == null) {
                    //типов может быть много, поэтому сведения о них собираются в отдельном элементе
                    //получим заголовок для типа
                    string name = getTextForType != null ? getTextForType.Invoke(o.GetType()) : itemType.Text;
                    // Fall back to the item type text when the delegate gives null or an empty
                    // title.
                    if (string.IsNullOrEmpty(name)) {
                        name = itemType.Text;
                    }
                    typeRoot = new MultiPropGridItem {
                        Text = name,
                        Name = itemType.Name,
                        IsCategorized = true,
                        Image = global::Prisarix.Studio.Images.Table
                    };
                    root.Children.Add(typeRoot);
                }
                MultiPropGridItem objRoot = new MultiPropGridItem {
                    getTextDelegate = getTextForObject,
                    getImageDelegate=getImageForObject,
                    Object = o
                };
                objRoot.UpdateText();
                objRoot.UpdateImage();
                typeRoot.Children.Add(objRoot);
            }
            // Counts are appended only after all objects are placed. For example, 3 objects of one
            // type and 2 of another give " (3)", " (2)" and a root of " (5)".
            int count = 0;
            foreach (IItem item in root.Children) {
                if (item is MultiPropGridItem gridItem) {
                    // Group text is never recomputed later, because only leaves with an Object
                    // call UpdateText.
                    gridItem.Text += string.Format(CountTepmplateString, gridItem.Children.Count);
                    count += gridItem.Children.Count;
                }
            }
            root.Text += string.Format(CountTepmplateString, count);
            return root;
        }
    }

    /// <summary>
    /// получает текст по типу объекта
    /// </summary>
    public delegate string GetTextForTypeDelegate(Type type);
    /// <summary>
    /// получает текст по объекту
    /// </summary>
    public delegate string GetTextForObjectDelegate(object obj);

    public delegate Enum GetImageForObjectDelegate(object obj);
    #endregion

    public UppFormMulti() {
        Model=new UppFormMultiModel();
        DataContext = Model;
        InitializeComponent();
        EvviVelEscUnregistrator.UnregisterEscInEvviVel(CloseButton);
    }

    /// <summary>
    /// A form whose tree is built by the given manager (its own grouping of the objects) instead of by type.
    /// </summary>
    public UppFormMulti(IPropertyPageTreeManager treeManager) : this() {
        Guard.ThrowIf.Argument.IsNull(treeManager, nameof(treeManager));
        _treeManager = treeManager;
    }

    private readonly IPropertyPageTreeManager _treeManager;

    /// <summary>
    /// A form with a tree manager and its own caption, shown before the object count in the title.
    /// </summary>
    public UppFormMulti(IPropertyPageTreeManager treeManager, string caption) : this(treeManager) {
        Model.Caption = caption;
        Model.Title = caption;
    }

    /// <summary>
    /// Set by a command that hides the page for a while (e.g. to show objects on the plan) so that the
    /// caller shows the page again when the dialog ends.
    /// </summary>
    public bool ReOpenWindow { get; set; }

    /// <summary>
    /// The manager that builds the tree's context menu.
    /// </summary>
    public void SetContextMenuManager(IContextMenuManager contextMenuManager) {
        _treeControl.ContextMenuManager = contextMenuManager;
    }

    /// <summary>
    /// Selects the item's node and expands the nodes above it, so that it is in sight.
    /// </summary>
    public void SelectAndExpandItem(IItem item) {
        _treeControl.SelectItem(item);
        _treeControl.ExpandSelected();
    }

    private void PropertyGridOnPropertyValueChanged(object o, PropertyGridValueChangedEventArgs propertyGridValueChangedEventArgs) {
        //если меняются поля в PropertyGrid значит нужно переименовать элемент в дереве
        foreach (IItem selectedItem in _treeControl.SelectedItems) {
            UpdateTextForTree(selectedItem);
        }
    }

    private static void UpdateTextForTree(IItem selectedItem) {
        MultiPropGridItem multiItem = selectedItem as MultiPropGridItem;
        // A leaf with an Object refreshes itself. Root and group nodes pass the refresh down to
        // every leaf below them.
        if (multiItem != null) {
            if (multiItem.Object != null) {
                multiItem.UpdateText();
                multiItem.UpdateImage();
                return;
            }
            foreach (IItem child in multiItem.Children) {
                UpdateTextForTree(child);
            }
        }
    }

    private UppFormMultiModel Model { get; }


    private void CloseButtonClick(object sender, RoutedEventArgs e) {
        DialogResult = true;
        Close();
    }


    /// <summary>
    /// заполняет PropertyGrid свойствами выбранных объектов
    /// </summary>
    /// <param name="objs">список объектов</param>
    /// <param name="getTextForType">делегат функции, возвращающей текст для типа</param>
    /// <param name="getTextForObject">делегат функции, возвращающей текст для объекта</param>
    public void SelectObjects<T>(object[] objs, GetTextForTypeDelegate getTextForType = null, GetTextForObjectDelegate getTextForObject = null,GetImageForObjectDelegate getImageForObject=null) where T : ObjectTypeDescriptor {
        _treeControl.ClearTree();
        // Kept so that every later selection change passes the same descriptor to the grid.
        _typeDescriptor = typeof(T);
        // A form made with a tree manager shows the manager's tree; otherwise the objects are grouped by type.
        IItem rootItem = _treeManager != null
            ? _treeManager.BuildTree(objs)
            : MultiPropGridItem.Build(objs, getTextForType, getTextForObject, getImageForObject);
        _treeControl.AddRoot(rootItem);
        _treeControl.ExpandRoot();
        // Subscribe before selecting the root so that the first selection already fills the grid
        // with every object.
        _treeControl.SelectionChanged += TreeControlSelectionChanged;
        _treeControl.SelectItem(rootItem);
        // Setting the count also rebuilds the window title.
        Model.ObjCount = objs.Length;
    }

    private void TreeControlSelectionChanged(object sender, EventArgs e) {
        // Detach first so that clearing the grid does not relabel the tree. Detaching before
        // attaching also keeps the handler from being attached twice.
        _propertyGrid.PropertyValueChanged -= PropertyGridOnPropertyValueChanged;
        _propertyGrid.Select(null);
        List<IMultiPropertyGridItem> list=new List<IMultiPropertyGridItem>();
        list.AddRange(_treeControl.GetItemsInSelected<IMultiPropertyGridItem>(false));
        List<object> selObjects = new List<object>();
        foreach (IMultiPropertyGridItem gridItem in list) {
            selObjects.AddRange(gridItem.GetObjects());
        }
        // With nothing to show, the grid stays empty and the handler stays detached.
        if (selObjects.Count == 0) {
            return;
        }
        // Attach again only once the grid is about to hold real objects.
        _propertyGrid.PropertyValueChanged += PropertyGridOnPropertyValueChanged;
        _propertyGrid.SelectObjects(selObjects.ToArray(), _typeDescriptor);
    }
}
