using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Prisarix.Xceed.Wpf.Toolkit.ColorPicker.Implementation;

/// <summary>
/// A drop-down colour picker: a toggle button shows the selected colour (and its name, with
/// <see cref="DisplayColorAndName"/>); pressing it opens (<see cref="IsOpen"/>) a palette of the named
/// colours, and a click on one selects it and closes the palette. <see cref="SelectedColorChanged"/> is
/// raised on every change of <see cref="SelectedColor"/>, whether picked or set through a binding.
/// </summary>
public class ColorPicker : ContentControl
{
    /// <summary>The colour picked; null for none. Bound two-way by default.</summary>
    public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
        nameof(SelectedColor), typeof(Color?), typeof(ColorPicker),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

    /// <summary>Whether the palette is open. Bound two-way by default.</summary>
    public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
        nameof(IsOpen), typeof(bool), typeof(ColorPicker),
        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    /// <summary>Whether the button shows the colour's name beside its swatch.</summary>
    public static readonly DependencyProperty DisplayColorAndNameProperty = DependencyProperty.Register(
        nameof(DisplayColorAndName), typeof(bool), typeof(ColorPicker),
        new FrameworkPropertyMetadata(false, OnDisplayColorAndNameChanged));

    /// <summary>Raised after <see cref="SelectedColor"/> has changed.</summary>
    public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
        nameof(SelectedColorChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color?>),
        typeof(ColorPicker));

    /// <summary>The named colours of <see cref="Colors"/>, by name, in the order the palette shows them.</summary>
    private static readonly IReadOnlyList<KeyValuePair<string, Color>> NamedColors =
        typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static)
            .Where(p => p.PropertyType == typeof(Color))
            .Select(p => new KeyValuePair<string, Color>(p.Name, (Color)p.GetValue(null, null)))
            .ToList();

    private readonly Border _swatch;
    private readonly TextBlock _name;

    public ColorPicker()
    {
        _swatch = new Border
        {
            Width = 16,
            Height = 12,
            Margin = new Thickness(0, 0, 4, 0),
            BorderThickness = new Thickness(1),
            BorderBrush = Brushes.Gray
        };
        _name = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };

        var face = new StackPanel { Orientation = Orientation.Horizontal };
        face.Children.Add(_swatch);
        face.Children.Add(_name);

        var toggle = new ToggleButton { Content = face, HorizontalContentAlignment = HorizontalAlignment.Left };
        toggle.SetBinding(ToggleButton.IsCheckedProperty,
            new System.Windows.Data.Binding(nameof(IsOpen)) { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });

        var palette = new WrapPanel { Width = 8 * 20, Background = Brushes.White };
        foreach (var named in NamedColors)
        {
            var color = named.Value;
            var cell = new Button
            {
                Width = 18,
                Height = 18,
                Margin = new Thickness(1),
                ToolTip = named.Key,
                Background = new SolidColorBrush(color)
            };
            cell.Click += (sender, e) =>
            {
                SelectedColor = color;
                IsOpen = false;
            };
            palette.Children.Add(cell);
        }

        var popup = new Popup
        {
            Child = new Border { BorderThickness = new Thickness(1), BorderBrush = Brushes.Gray, Child = palette },
            PlacementTarget = toggle,
            Placement = PlacementMode.Bottom,
            StaysOpen = false
        };
        popup.SetBinding(Popup.IsOpenProperty,
            new System.Windows.Data.Binding(nameof(IsOpen)) { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });

        var root = new Grid();
        root.Children.Add(toggle);
        root.Children.Add(popup);
        Content = root;

        ShowColor();
    }

    /// <summary>The colour picked; null for none.</summary>
    public Color? SelectedColor
    {
        get => (Color?)GetValue(SelectedColorProperty);
        set => SetValue(SelectedColorProperty, value);
    }

    /// <summary>Whether the palette is open.</summary>
    public bool IsOpen
    {
        get => (bool)GetValue(IsOpenProperty);
        set => SetValue(IsOpenProperty, value);
    }

    /// <summary>Whether the button shows the colour's name beside its swatch.</summary>
    public bool DisplayColorAndName
    {
        get => (bool)GetValue(DisplayColorAndNameProperty);
        set => SetValue(DisplayColorAndNameProperty, value);
    }

    /// <summary>Raised after <see cref="SelectedColor"/> has changed.</summary>
    public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
    {
        add => AddHandler(SelectedColorChangedEvent, value);
        remove => RemoveHandler(SelectedColorChangedEvent, value);
    }

    /// <summary>
    /// The name of a colour: the name of the named colour equal to it, else its "#AARRGGBB" form;
    /// empty for none.
    /// </summary>
    public static string GetColorName(Color? color)
    {
        if (color == null)
            return string.Empty;
        foreach (var named in NamedColors)
        {
            if (named.Value == color.Value)
                return named.Key;
        }

        return color.Value.ToString();
    }

    private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var picker = (ColorPicker)d;
        picker.ShowColor();
        picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, (Color?)e.NewValue,
            SelectedColorChangedEvent));
    }

    private static void OnDisplayColorAndNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((ColorPicker)d).ShowColor();
    }

    private void ShowColor()
    {
        var color = SelectedColor;
        _swatch.Background = color == null ? Brushes.Transparent : new SolidColorBrush(color.Value);
        _name.Text = GetColorName(color);
        _name.Visibility = DisplayColorAndName ? Visibility.Visible : Visibility.Collapsed;
    }
}
