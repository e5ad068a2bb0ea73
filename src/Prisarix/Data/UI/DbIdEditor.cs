/*
 * WPF property-grid editor for an integer id property. It shows the chosen data object in a
 * resizable drop-down and writes the picked object's Id back to the PropertyViewModel. Each change
 * of IsDropDownOpen resolves the object type and data source from the view model's descriptor
 * context and preloads SelectedDataObject. A selection comes from the data source's UserSelect
 * dialog or from a per-property selector method. DataSource is static, so every instance uses the
 * source found by the latest drop-down change. The generic subclass replaces selection with a
 * property page button handler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data.Forms;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using Prisarix.Wpf;

namespace Prisarix.Data.UI;

public partial class DbIdEditor: INotEditableForGroup
{
    public DbIdEditor()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Removing before adding keeps a single DragDelta handler when the template is applied more
    /// than once.
    /// </summary>
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        if (_resizeThumb is null)
            return;
        _resizeThumb.DragDelta -= ResizeThumb_DragDelta;
        _resizeThumb.DragDelta += ResizeThumb_DragDelta;
    }

    /// <summary>
    /// Resizes the drop-down by the thumb's movement; a move that would push either size below zero
    /// is dropped entirely. For example, width 375 with HorizontalChange -400 leaves both sizes
    /// unchanged.
    /// </summary>
    private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
    {
        var height = DropDownHeight + e.VerticalChange;
        var width = DropDownWidth + e.HorizontalChange;
        if (width < 0d || height < 0d)
            return;
        DropDownWidth = width;
        DropDownHeight = height;
    }

    /// <summary>
    /// Default height 400; the width below defaults to 375.
    /// </summary>
    public static readonly DependencyProperty DropDownHeightProperty =
             DependencyProperty.Register(nameof(DropDownHeight), typeof(double), typeof(DbIdEditor),
                                         new UIPropertyMetadata(400d));

    [SaveUserSetting]
    public double DropDownHeight
    {
        get
        {
            var value = GetValue(DropDownHeightProperty);
            Guard.ThrowIf.Variable.IsNull(value, nameof(value));
            return (double)value;
        }
        set => SetValue(DropDownHeightProperty, value);
    }

    public static readonly DependencyProperty DropDownWidthProperty =
        DependencyProperty.Register(nameof(DropDownWidth), typeof(double), typeof(DbIdEditor),
                                    new UIPropertyMetadata(375d));

    [SaveUserSetting]
    public double DropDownWidth
    {
        get
        {
            var value = GetValue(DropDownWidthProperty);
            Guard.ThrowIf.Variable.IsNull(value, nameof(value));
            return (double)value;
        }
        set => SetValue(DropDownWidthProperty, value);
    }

    /// <summary>
    /// Any change, opening or closing, runs IsDropDownOpened.
    /// </summary>
    public static DependencyProperty IsDropDownOpenProperty =
        DependencyProperty.Register(
            nameof(IsDropDownOpen), typeof(bool), typeof(DbIdEditor),
            new PropertyMetadata(false)
            {
                PropertyChangedCallback = IsDropDownOpened
            });

    public bool IsDropDownOpen
    {
        get
        {
            var value = GetValue(IsDropDownOpenProperty);
            Guard.ThrowIf.Variable.IsNull(value, nameof(value));
            return (bool)value;
        }
        set => SetValue(IsDropDownOpenProperty, value);
    }

    /// <summary>
    /// Runs on both open and close; only opening adjusts the width, the rest reloads type, source
    /// and selection each time.
    /// </summary>
    private static void IsDropDownOpened(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if(d is not DbIdEditor editor)
            return;
        if (editor.IsDropDownOpen)
        {
            var width = editor.DropDownWidth;
            // Width never shrinks below the editor itself: ActualWidth 420 with a stored 375 sets
            // 420, while a stored 500 is kept.
            editor.DropDownWidth = editor.ActualWidth > width ? editor.ActualWidth : width;
        }

        if (editor.DataContext is not PropertyViewModel viewModel)
            return;
        // Read before any checks but only used in the single-object branch, where it must be a
        // non-null int.
        var value = viewModel.Property.GetValue(viewModel.Instance);
        var typeContext = viewModel.GetDescriptorContext();
        var context = typeContext.Instance;
        if (context is ICustomTypeDescriptor typeDescriptor)
            context = typeDescriptor.GetPropertyOwner(typeContext.PropertyDescriptor);
        var objectList = context as IList;
        var type = GetObjectType(context, objectList, typeContext.PropertyDescriptor);
        if (type is null)
            return;
        editor.ObjectType = type;
        // Properties marked NotEditableIdAttribute disable the select button; nothing here sets it
        // back to true.
        if (typeContext.PropertyDescriptor.Attributes[typeof(NotEditableIdAttribute)] is not null)
        {
            editor.EnableSelectDbButton = false;
        }
        // Assigns the shared static source that SelectObject later depends on.
        DataSource = DataSourceProviderHelper.GetDataSource(typeContext, type);
        if (DataSource is null)
            return;
        // Multi-selection: a shared id preloads its data object and differing ids clear the
        // selection. If the first item is not an IDbIdProvider, the selection is left as it was.
        if (objectList != null)
        {
            if (IsIdEquals(objectList))
            {
                var originObject = ((ObjectTypeDescriptor)objectList[0]).ItemObject.Object as IDbIdProvider;
                if (originObject is not null)
                {
                    editor.SelectedDataObject = DataSource.GetDataTypedSource(type).GetDataObject(originObject.DbId);
                }
            }
            else
            {
                editor.SelectedDataObject = null;
            }
        }
        else
        {
            editor.SelectedDataObject = DataSource.GetDataTypedSource(type).GetDataObject((int)value!);
        }
        // Passes the raw instance, since GetSelector resolves the property owner itself.
        editor.Selector = GetSelector(typeContext.Instance as ICustomTypeDescriptor, propertyDescriptor: typeContext.PropertyDescriptor);
    }

    /// <summary>
    /// Shared by all DbIdEditor instances; null until a drop-down change finds a source.
    /// </summary>
    protected static IDataSource DataSource { get; set; }

    public bool EnableSelectDbButton
    {
        get
        {
            var value = GetValue(EnableSelectDbButtonProperty);
            Guard.ThrowIf.Variable.IsNull(value, nameof(value));
            return (bool)value;
        }
        set => SetValue(EnableSelectDbButtonProperty, value);
    }

    public static DependencyProperty EnableSelectDbButtonProperty =
        DependencyProperty.Register(
            nameof(EnableSelectDbButton), typeof(bool), typeof(DbIdEditor),
            new PropertyMetadata(true));

    public delegate IDataObject DataObjectSelector();
    private IDataObject? _selectedDataObject;

    /// <summary>
    /// The setter also pushes the value into _dbPropertyPageControl so the shown object and the
    /// field stay in step.
    /// </summary>
    protected IDataObject? SelectedDataObject
    {
        set
        {
            _dbPropertyPageControl.SelectedObject = value;
            _selectedDataObject = value;
        }
        get => _selectedDataObject;
    }

    /// <summary>
    /// When set, SelectObject calls this instead of opening the data source dialog.
    /// </summary>
    public DataObjectSelector? Selector { get; set; }

    /// <summary>
    /// True for zero or one item; otherwise every later IDbIdProvider item must have the first
    /// item's DbId, and later items that are not providers are skipped. A non-provider first item
    /// gives false. Every element is cast to ObjectTypeDescriptor, so other element types throw.
    /// Ids 5, 5, 5 give true; 5, 7 give false.
    /// </summary>
    private static bool IsIdEquals(IList list)
    {
        if (list.Count <= 1)
            return true;
        var originObject0 = ((ObjectTypeDescriptor)list[0]).ItemObject.Object as IDbIdProvider;
        if (originObject0 is null)
            return false;
        var id = originObject0.DbId;
        for (int i = 1; i < list.Count; i++)
        {
            var originObject = ((ObjectTypeDescriptor)list[i]).ItemObject.Object as IDbIdProvider;
            if (originObject is { } && originObject.DbId != id)
                return false;
        }
        return true;
    }

    /// <summary>
    /// For a property named Foo, looks up a public method FooDataObjectSelector on the unwrapped
    /// owner, or on the first element for a list. The returned delegate invokes it with no
    /// arguments on each call and yields null unless the result is an IDataObject.
    /// </summary>
    protected static DataObjectSelector? GetSelector(ICustomTypeDescriptor? typeDescriptor, PropertyDescriptor propertyDescriptor)
    {
        var obj = typeDescriptor.GetPropertyOwner(propertyDescriptor);
        var objectList = obj as IList;
        var strMethod = propertyDescriptor.Name + "DataObjectSelector";
        object? inst = GetObject(obj);
        if(objectList != null)
            inst = GetObject(objectList[0]);
        var selector = inst.GetType().GetMethod(strMethod);
        if (selector is null)
            return null;
        return () =>
                {
                    return selector.Invoke(inst, Array.Empty<object?>()) is not IDataObject res ? null : res;
                };
    }

    /// <summary>
    /// For a property named Foo, a public FooType property on the unwrapped owner wins; its value
    /// counts only if it is a Type. In a multi-selection any ObjectTypeDescriptor item whose
    /// FooType differs makes the result null. Without FooType, the runtime type of the wrapped
    /// object is used.
    /// </summary>
    protected static Type? GetObjectType(object? obj, IList? list, PropertyDescriptor propertyDescriptor)
    {
        Type? type = null;
        var property = propertyDescriptor.Name + "Type";
        var inst = GetObject(obj);
        if(list != null)
            inst = GetObject(list[0]);
        var prop = inst.GetType().GetProperty(property);
        
        if (prop != null)
        {
            type = prop.GetValue(inst, null) as Type;
            if(list != null)
                for (var i = 1; i < list.Count; i++)
                {
                    if(list[i] is not ObjectTypeDescriptor itemObjectList)
                        continue;
                    if(type != (Type?)prop.GetValue(itemObjectList.ItemObject.Object, null))
                        return null;
                }
            return type;
        }

        // Fallback path; when obj is neither an item object nor a list, type stays null and the
        // caller stops.
        if(obj is ICustomTypeDescriptor typeDescriptor)
            obj = typeDescriptor.GetPropertyOwner(propertyDescriptor);
        if (obj is IItemObject itemObject)
        {
            obj = itemObject.Object;
            type = obj!.GetType();
        }
        if (list != null)
            type = ((ObjectTypeDescriptor)list[0]).ItemObject.Object!.GetType();
        return type;
    }

    /// <summary>
    /// Unwraps an ObjectTypeDescriptor to its item's Object, then an IItemObject to its Object;
    /// other values, null included, pass through.
    /// </summary>
    protected static object? GetObject(object? obj)
    {
        obj = obj is ObjectTypeDescriptor itemObjectDescriptor ? itemObjectDescriptor.ItemObject.Object : obj;
        if (obj is IItemObject itemObject)
            obj = itemObject.Object;
        return obj;
    }

    /// <summary>
    /// Copies the data object's contents into obj, then restores the DbId obj had before, so
    /// loading never changes its id; e.g. DbId 12 stays 12.
    /// </summary>
    protected void LoadObject(object obj, IDataObject dataObj)
    {
        var dbObject = obj as IDbIdProvider;
        var id = -1;
        if (dbObject is not null)
            id = dbObject.DbId;
        dataObj!.LoadObject(obj, false);
        if (dbObject is not null)
            dbObject.DbId = id;
    }

    public Type? ObjectType { get; set; }

    private void SelectButtonClick(object sender, RoutedEventArgs e) => SelectObject();


    /// <summary>
    /// Does nothing until a drop-down change has set the static DataSource. A null result, such as
    /// a cancelled dialog, clears the property value.
    /// </summary>
    protected virtual void SelectObject()
    {
        if(DataSource is null)
            return;
        if (DataContext is not PropertyViewModel viewModel)
            return;
        if (Selector is null)
        {
            // Preselects the current id, or -1 when the selected objects hold different values;
            // otherwise NotConvertedValue must be an int.
            SelectedDataObject = DataSource.UserSelect(ObjectType!,
                viewModel.IsDifferent ? -1 : (int)viewModel.NotConvertedValue!);
        }
        else
        {
            SelectedDataObject = Selector();
        }

        if (SelectedDataObject is null)
        {
            viewModel.Value = null;
            return;
        }

        viewModel.Value = SelectedDataObject.Id;
    }

    /// <summary>
    /// Opens selection at once when there is nothing valid to show: differing values, no preloaded
    /// object, or a stored id of zero or less. If nothing is selected afterwards, the drop-down
    /// closes again.
    /// </summary>
    private void ToggleButton_Checked(object sender, RoutedEventArgs e)
    {
        if (DataContext is not PropertyViewModel viewModel)
            return;
        if(viewModel.IsDifferent || SelectedDataObject is null || viewModel.NotConvertedValue is int notConvertedValue && notConvertedValue <= 0)
            SelectObject();
        if(SelectedDataObject is null)
            IsDropDownOpen = false;
    }
}

/// <summary>
/// Replaces selection with a button handler of type T from the platform factory, then raises the
/// view model's instance-changed notification; SelectedDataObject and DataSource are left
/// untouched.
/// </summary>
public sealed class DbIdEditor<T>: DbIdEditor where T: PropPageButtonHandler
{
    private readonly IPropertyPageButtonHandlerFactory _handlerFactory = CwPlatform.ResolveNotNull<IPropertyPageButtonHandlerFactory>();

    protected override void SelectObject()
    {
        if (DataContext is not PropertyViewModel viewModel)
            return;
        var handler = _handlerFactory.CreateButtonHandler(typeof(T), viewModel.Property, viewModel.CustomTypeDescriptor);
        handler.Do();
        viewModel.InvokeInstanceValueChanged(EventArgs.Empty);
    }
}
