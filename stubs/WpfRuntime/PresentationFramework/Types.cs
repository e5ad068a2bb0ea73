// Stand-in for WPF's PresentationFramework at run time under Mono, which has no WPF: the types that loading the
// library's types and their signatures needs (kind and base type), without members; the interfaces carry their
// members, which the library's types implement, and FrameworkElement its Name, with which the Studio's main window
// implements its control interface (a type whose interface has no implementation does not load). No control behaves.

namespace Microsoft.Win32
{
    /// <summary>
    /// CommonDialog is abstract in WPF and has ShowDialog; here it is an empty concrete class.
    /// </summary>
    public class CommonDialog { }
}

namespace System.Windows.Controls
{
    public class Border : global::System.Windows.Controls.Decorator { }
    public class Button : global::System.Windows.Controls.Primitives.ButtonBase { }
    public class Canvas : global::System.Windows.Controls.Panel { }
    public class CheckBox : global::System.Windows.Controls.Primitives.ToggleButton { }
    public class ComboBox : global::System.Windows.Controls.Primitives.Selector { }
    public class ComboBoxItem : global::System.Windows.Controls.ListBoxItem { }
    public class ContentControl : global::System.Windows.Controls.Control { }
    public class ContentPresenter : global::System.Windows.FrameworkElement { }
    public class ContextMenu : global::System.Windows.Controls.Primitives.MenuBase { }
    public class ContextMenuEventArgs : global::System.Windows.RoutedEventArgs { }
    public class Control : global::System.Windows.FrameworkElement { }
    public class DataGrid : global::System.Windows.Controls.Primitives.MultiSelector { }
    public class DataGridAutoGeneratingColumnEventArgs : global::System.EventArgs { }
    public class DataGridBeginningEditEventArgs : global::System.EventArgs { }
    public class DataGridBoundColumn : global::System.Windows.Controls.DataGridColumn { }
    public class DataGridCell : global::System.Windows.Controls.ContentControl { }
    public class DataGridCellEditEndingEventArgs : global::System.EventArgs { }
    public class DataGridColumn : global::System.Windows.DependencyObject { }
    public enum DataGridSelectionUnit { }
    public class DataGridTemplateColumn : global::System.Windows.Controls.DataGridColumn { }
    public class DataGridTextColumn : global::System.Windows.Controls.DataGridBoundColumn { }
    /// <summary>
    /// WPF's DataTemplateSelector has a virtual SelectTemplate method; this one has no members, so
    /// no template is chosen.
    /// </summary>
    public class DataTemplateSelector { }
    public class Decorator : global::System.Windows.FrameworkElement { }
    public class DefinitionBase : global::System.Windows.FrameworkContentElement { }
    public class DockPanel : global::System.Windows.Controls.Panel { }
    public class Grid : global::System.Windows.Controls.Panel { }
    public class GridSplitter : global::System.Windows.Controls.Primitives.Thumb { }
    public class HeaderedContentControl : global::System.Windows.Controls.ContentControl { }
    public class HeaderedItemsControl : global::System.Windows.Controls.ItemsControl { }
    public class Image : global::System.Windows.FrameworkElement { }
    public class ItemsControl : global::System.Windows.Controls.Control { }
    public class Label : global::System.Windows.Controls.ContentControl { }
    public class ListBox : global::System.Windows.Controls.Primitives.Selector { }
    public class ListBoxItem : global::System.Windows.Controls.ContentControl { }
    public class ListView : global::System.Windows.Controls.ListBox { }
    public class Menu : global::System.Windows.Controls.Primitives.MenuBase { }
    public class MenuItem : global::System.Windows.Controls.HeaderedItemsControl { }
    /// <summary>
    /// Panel, ButtonBase, RangeBase, Selector, MenuBase, TextBoxBase and DataGridColumn are
    /// abstract in WPF but are concrete empty classes here.
    /// </summary>
    public class Panel : global::System.Windows.FrameworkElement { }
    public class ProgressBar : global::System.Windows.Controls.Primitives.RangeBase { }
    public class RadioButton : global::System.Windows.Controls.Primitives.ToggleButton { }
    public class RichTextBox : global::System.Windows.Controls.Primitives.TextBoxBase { }
    public class RowDefinition : global::System.Windows.Controls.DefinitionBase { }
    public class ScrollViewer : global::System.Windows.Controls.ContentControl { }
    public class SelectedCellsChangedEventArgs : global::System.EventArgs { }
    public class SelectionChangedEventArgs : global::System.Windows.RoutedEventArgs { }
    public delegate void SelectionChangedEventHandler(global::System.Object sender, global::System.Windows.Controls.SelectionChangedEventArgs e);
    public class StackPanel : global::System.Windows.Controls.Panel { }
    public class TabControl : global::System.Windows.Controls.Primitives.Selector { }
    public class TabItem : global::System.Windows.Controls.HeaderedContentControl { }
    public class TextBlock : global::System.Windows.FrameworkElement { }
    public class TextBox : global::System.Windows.Controls.Primitives.TextBoxBase { }
    public class TextChangedEventArgs : global::System.Windows.RoutedEventArgs { }
    public class ToolBar : global::System.Windows.Controls.HeaderedItemsControl { }
    public class ToolBarTray : global::System.Windows.FrameworkElement { }
    public class ToolTipEventArgs : global::System.Windows.RoutedEventArgs { }
    public class TreeView : global::System.Windows.Controls.ItemsControl { }
    public class TreeViewItem : global::System.Windows.Controls.HeaderedItemsControl { }
    public class UserControl : global::System.Windows.Controls.ContentControl { }
    public class ValidationResult { }
    /// <summary>
    /// WPF's ValidationRule is abstract, with an abstract Validate method; here it is an empty
    /// concrete class, and ValidationResult carries no result.
    /// </summary>
    public class ValidationRule { }
    public class WrapPanel : global::System.Windows.Controls.Panel { }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : global::System.Windows.Controls.ContentControl { }
    public class DragDeltaEventArgs : global::System.Windows.RoutedEventArgs { }
    public class MenuBase : global::System.Windows.Controls.ItemsControl { }
    public class MultiSelector : global::System.Windows.Controls.Primitives.Selector { }
    public class Popup : global::System.Windows.FrameworkElement { }
    public class RangeBase : global::System.Windows.Controls.Control { }
    public class Selector : global::System.Windows.Controls.ItemsControl { }
    public class TextBoxBase : global::System.Windows.Controls.Control { }
    public class Thumb : global::System.Windows.Controls.Control { }
    public class ToggleButton : global::System.Windows.Controls.Primitives.ButtonBase { }
}

namespace System.Windows.Data
{
    public interface IMultiValueConverter
    {
        object Convert(object[] values, global::System.Type targetType, object parameter, global::System.Globalization.CultureInfo culture);
        object[] ConvertBack(object value, global::System.Type[] targetTypes, object parameter, global::System.Globalization.CultureInfo culture);
    }
    public interface IValueConverter
    {
        object Convert(object value, global::System.Type targetType, object parameter, global::System.Globalization.CultureInfo culture);
        object ConvertBack(object value, global::System.Type targetType, object parameter, global::System.Globalization.CultureInfo culture);
    }
    /// <summary>
    /// The constructor discards both types; WPF's attribute keeps them as SourceType and
    /// TargetType.
    /// </summary>
    [global::System.AttributeUsage(global::System.AttributeTargets.Class, AllowMultiple = true)]
    public class ValueConversionAttribute : global::System.Attribute { public ValueConversionAttribute(global::System.Type sourceType, global::System.Type targetType) { } }
}

namespace System.Windows
{
    public class DataTemplate : global::System.Windows.FrameworkTemplate { }
    public class FrameworkContentElement : global::System.Windows.ContentElement { }
    /// <summary>
    /// Name is a plain property here; in WPF it is backed by a dependency property.
    /// </summary>
    public class FrameworkElement : global::System.Windows.UIElement { public virtual string Name { get; set; } }
    public class FrameworkTemplate : global::System.Windows.Threading.DispatcherObject { }
    public struct GridLength { }
    public enum MessageBoxButton { }
    public enum MessageBoxImage { }
    /// <summary>
    /// These message box enums have no named values, unlike WPF's, such as OK, Cancel, Yes and No.
    /// </summary>
    public enum MessageBoxResult { }
    public class ResourceDictionary { }
    /// <summary>
    /// WPF's version carries OldValue and NewValue; this one carries neither.
    /// </summary>
    public class RoutedPropertyChangedEventArgs<T> : global::System.Windows.RoutedEventArgs { }
    public delegate void RoutedPropertyChangedEventHandler<T>(global::System.Object sender, global::System.Windows.RoutedPropertyChangedEventArgs<T> e);
    public class Setter : global::System.Windows.SetterBase { }
    public class SetterBase { }
    public class SizeChangedEventArgs : global::System.Windows.RoutedEventArgs { }
    public delegate void SizeChangedEventHandler(global::System.Object sender, global::System.Windows.SizeChangedEventArgs e);
    public class Style : global::System.Windows.Threading.DispatcherObject { }
    public struct Thickness { }
    public class Trigger : global::System.Windows.TriggerBase { }
    public class TriggerBase : global::System.Windows.DependencyObject { }
    public class Window : global::System.Windows.Controls.ContentControl { }
}

namespace System.Windows.Documents
{
    public class Hyperlink : global::System.Windows.Documents.Span { }
    public class Inline : global::System.Windows.Documents.TextElement { }
    public class InlineUIContainer : global::System.Windows.Documents.Inline { }
    public class Span : global::System.Windows.Documents.Inline { }
    public class TextElement : global::System.Windows.FrameworkContentElement { }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}

namespace System.Windows.Navigation
{
    public class RequestNavigateEventArgs : global::System.Windows.RoutedEventArgs { }
}

namespace System.Windows.Shapes
{
    public class Path : global::System.Windows.Shapes.Shape { }
    /// <summary>
    /// Shape is abstract in WPF; here Shape and Path are empty classes that draw nothing.
    /// </summary>
    public class Shape : global::System.Windows.FrameworkElement { }
}
