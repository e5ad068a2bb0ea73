using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>Присоединённые свойства панели ленты редактора проекта: значки кнопок и пунктов меню, открытие меню под кнопкой, сжатие полей и удержание ширины окна.</summary>
public static class CommandBar
{
    /// Значок кнопки.
    public static readonly DependencyProperty IconProperty =
        DependencyProperty.RegisterAttached("Icon", typeof(ImageSource), typeof(CommandBar));

    /// Значок кнопки.
    public static ImageSource? GetIcon(DependencyObject button)
    {
        Guard.ThrowIf.Argument.IsNull(button);
        return (ImageSource?)button.GetValue(IconProperty);
    }

    public static void SetIcon(DependencyObject button, ImageSource? icon)
    {
        Guard.ThrowIf.Argument.IsNull(button);
        button.SetValue(IconProperty, icon);
    }

    /// Значок пункта меню — выводится в пункт меню картинкой 16×16.
    public static readonly DependencyProperty MenuIconProperty =
        DependencyProperty.RegisterAttached(
            "MenuIcon", typeof(ImageSource), typeof(CommandBar),
            new PropertyMetadata(null, OnMenuIconChanged));

    /// Значок пункта меню.
    public static ImageSource? GetMenuIcon(DependencyObject item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        return (ImageSource?)item.GetValue(MenuIconProperty);
    }

    public static void SetMenuIcon(DependencyObject item, ImageSource? icon)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        item.SetValue(MenuIconProperty, icon);
    }

    private static void OnMenuIconChanged(DependencyObject item, DependencyPropertyChangedEventArgs e)
    {
        if (item is MenuItem menuItem)
        {
            // A non-image value, including null, clears the icon; the 16×16 size is fixed here
            // regardless of the source's own size.
            menuItem.Icon = e.NewValue is ImageSource source
                ? new Image { Width = 16, Height = 16, Source = source }
                : null;
        }
    }

    /// <summary>
    /// Кнопка открывает своё <c>ContextMenu</c> по нажатию, сразу под собой (<c>OpenMenu</c>).
    /// </summary>
    public static readonly DependencyProperty OpensMenuProperty =
        DependencyProperty.RegisterAttached(
            "OpensMenu", typeof(bool), typeof(CommandBar),
            new PropertyMetadata(false, OnOpensMenuChanged));

    /// Меню сразу под кнопкой по нажатию.
    public static bool GetOpensMenu(DependencyObject button)
    {
        Guard.ThrowIf.Argument.IsNull(button);
        return (bool)button.GetValue(OpensMenuProperty);
    }

    /// Меню сразу под кнопкой по нажатию.
    public static void SetOpensMenu(DependencyObject button, bool opens)
    {
        Guard.ThrowIf.Argument.IsNull(button);
        button.SetValue(OpensMenuProperty, opens);
    }

    private static void OnOpensMenuChanged(DependencyObject button, DependencyPropertyChangedEventArgs e)
    {
        if (button is ButtonBase buttonBase)
        {
            // The change callback fires only when the value actually changes, so Click is never
            // subscribed twice from repeated true.
            if ((bool)e.NewValue == true)
            {
                buttonBase.Click += OpenMenu;
            }
            else
            {
                buttonBase.Click -= OpenMenu;
            }
        }
    }

    private static void OpenMenu(object sender, RoutedEventArgs e)
    {
        // A button with no ContextMenu ignores the click.
        if (sender is not ButtonBase { ContextMenu: { } menu } button)
        {
            return;
        }

        // The placement target must be set before IsOpen; otherwise the menu opens relative to the
        // mouse instead of under the button.
        menu.PlacementTarget = button;
        menu.Placement = PlacementMode.Bottom;
        menu.IsOpen = true;
    }

    /// <summary>
    /// Поле панели ленты, которое может сжиматься.
    /// </summary>
    public static readonly DependencyProperty NarrowsProperty =
        DependencyProperty.RegisterAttached(
            "Narrows", typeof(bool), typeof(CommandBar), new PropertyMetadata(false));

    /// Поле может сжиматься.
    public static bool GetNarrows(DependencyObject field)
    {
        Guard.ThrowIf.Argument.IsNull(field);
        return (bool)field.GetValue(NarrowsProperty);
    }

    /// Поле может сжиматься.
    public static void SetNarrows(DependencyObject field, bool narrows)
    {
        Guard.ThrowIf.Argument.IsNull(field);
        field.SetValue(NarrowsProperty, narrows);
    }

    /// <summary>
    /// Панель держит минимальную ширину окна: при изменении её размера минимальная ширина окна растёт
    /// до нужной панели, но не больше ширины рабочей области экрана.
    /// </summary>
    public static readonly DependencyProperty HoldsWindowWidthProperty =
        DependencyProperty.RegisterAttached(
            "HoldsWindowWidth", typeof(bool), typeof(CommandBar),
            new PropertyMetadata(false, OnHoldsWindowWidthChanged));

    /// Панель держит минимальную ширину окна.
    public static bool GetHoldsWindowWidth(DependencyObject bar)
    {
        Guard.ThrowIf.Argument.IsNull(bar);
        return (bool)bar.GetValue(HoldsWindowWidthProperty);
    }

    /// Панель держит минимальную ширину окна.
    public static void SetHoldsWindowWidth(DependencyObject bar, bool holds)
    {
        Guard.ThrowIf.Argument.IsNull(bar);
        bar.SetValue(HoldsWindowWidthProperty, holds);
    }

    private static void OnHoldsWindowWidthChanged(DependencyObject bar, DependencyPropertyChangedEventArgs e)
    {
        if (bar is not FrameworkElement holder)
        {
            return;
        }

        // Elements that are not FrameworkElement are skipped, because SizeChanged and a layout
        // slot exist only there.
        if ((bool)e.NewValue)
        {
            holder.SizeChanged += HoldWindowWidth;
        }
        else
        {
            holder.SizeChanged -= HoldWindowWidth;
        }
    }

    private static void HoldWindowWidth(object sender, SizeChangedEventArgs e)
    {
        FrameworkElement holder = (FrameworkElement)sender;
        if (Window.GetWindow(holder) is not { } window)
        {
            return;
        }

        // The window's width is adjusted by the difference between the bar's wanted size and its
        // slot. Example: window 1000, slot 800, bar 950 gives 1150.
        double preferred = window.ActualWidth + e.NewSize.Width
                                              - LayoutInformation.GetLayoutSlot(holder).Width;
        // The minimum width only ever grows, because it is the max with the old value, and it is
        // capped by the screen working area so the window can still fit.
        window.MinWidth = Math.Min(Math.Max(window.MinWidth, preferred), ScreenWidth(window));
    }

    //Ширина рабочей области экрана окна в единицах WPF.
    private static double ScreenWidth(Window window)
    {
        // Screen works in physical pixels and WPF in device-independent units. Example: 1920 px at
        // a scale of 1.5 gives 1280.
        return System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle).WorkingArea.Width
            / VisualTreeHelper.GetDpi(window).DpiScaleX;
    }
}
