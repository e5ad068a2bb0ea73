/*
 * A model picker control that adds keyboard focus movement and dropdown dismissal on top of its
 * XAML-defined lists. Tunnel handlers on the control see Escape keys and pointer presses before
 * any child does. Up and Down keys move focus between the row buttons of the model and provider
 * lists. The provider dropdown's open state is read from ModelPickerViewModel and changed only
 * through its toggle command. Focus changes that follow a click are posted to the UI dispatcher so
 * they run after the click has been handled.
 */
using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Prisarix.AgentChat.Presentation.Picker;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class ModelPickerView : UserControl
{
    public ModelPickerView()
    {
        InitializeComponent();

        // Tunnel routing lets this control handle Escape and presses before any child can mark
        // them handled.
        AddHandler(KeyDownEvent, OnPreviewKeyDown, RoutingStrategies.Tunnel);
        AddHandler(PointerPressedEvent, OnPreviewPointerPressed, RoutingStrategies.Tunnel);

        // Direct and Bubble together catch keys raised on the list itself and keys bubbling up
        // from its row buttons.
        ModelList.AddHandler(KeyDownEvent, OnRowKeyDown, RoutingStrategies.Direct | RoutingStrategies.Bubble);
        ModelList.ContainerClearing += OnModelRowClearing;

        ProviderList.AddHandler(KeyDownEvent, OnRowKeyDown, RoutingStrategies.Direct | RoutingStrategies.Bubble);
        ProviderList.AddHandler(Button.ClickEvent, OnProviderRowClick, RoutingStrategies.Direct | RoutingStrategies.Bubble);
        ProviderButton.Click += OnProviderButtonClick;
    }

    public event EventHandler? CloseRequested;

    /// <summary>
    /// Focuses the selected model's row, or row 0 when none is selected; does nothing without a
    /// ModelPickerViewModel.
    /// </summary>
    public void FocusSelectedModel()
    {
        if (DataContext is not ModelPickerViewModel picker)
        {
            return;
        }

        var selected = picker.Models.FirstOrDefault(model => model.IsSelected);
        FocusRow(ModelList, selected is null ? 0 : picker.Models.IndexOf(selected), NavigationMethod.Unspecified);
    }

    /// <summary>
    /// Acts only when the container at index is a ContentPresenter holding a Button, so an index
    /// with no realized row leaves focus unchanged.
    /// </summary>
    private static void FocusRow(ItemsControl list, int index, NavigationMethod method)
    {
        // Settle the layout before judging which row exists and where it lives.
        list.UpdateLayout();

        if (list.ContainerFromIndex(index) is ContentPresenter presenter && presenter.Child is Button button)
        {
            button.Focus(method);
            button.BringIntoView();
        }
    }

    /// <summary>
    /// Needs the key to come from a row button whose direct visual parent is the row's presenter,
    /// which gives the current row's index.
    /// </summary>
    private static void OnRowKeyDown(object? sender, KeyEventArgs args)
    {
        if (sender is not ItemsControl list || args.KeyModifiers != KeyModifiers.None ||
            args.Key is not (Key.Up or Key.Down) ||
            args.Source is not Button button ||
            button.GetVisualParent() is not ContentPresenter presenter)
        {
            return;
        }

        // The key is consumed even at either end of the list: on row 0, Up gives next = -1, which
        // is rejected, so focus stays put.
        args.Handled = true;
        int next = list.IndexFromContainer(presenter) + (args.Key == Key.Down ? 1 : -1);
        if (next >= 0 && next < list.ItemCount)
        {
            FocusRow(list, next, NavigationMethod.Directional);
        }
    }

    private static bool IsInside(Visual area, Visual source) =>
        ReferenceEquals(area, source) || area.IsVisualAncestorOf(source);

    private void OnPreviewKeyDown(object? sender, KeyEventArgs args)
    {
        if (args.Key != Key.Escape || DataContext is not ModelPickerViewModel picker)
        {
            return;
        }

        // Escape is consumed both when it closes the dropdown and when it asks the host to close
        // the picker.
        args.Handled = true;

        if (!picker.IsProviderListOpen)
        {
            CloseRequested?.Invoke(this, EventArgs.Empty);
            return;
        }

        // An open dropdown takes the first Escape; focus goes back to the button that opens it.
        picker.ToggleProviderListCommand.Execute(null);
        ProviderButton.Focus(NavigationMethod.Directional);
    }

    private void OnPreviewPointerPressed(object? sender, PointerPressedEventArgs args)
    {
        if (DataContext is not ModelPickerViewModel picker
            || !picker.IsProviderListOpen
            || args.Source is not Visual source)
        {
            return;
        }

        // A press outside the button and the dropdown closes the list; a press on
        // the button is left to the button.
        if (!IsInside(Dropdown, source) && !IsInside(ProviderButton, source))
        {
            picker.ToggleProviderListCommand.Execute(null);
        }
    }

    private void OnModelRowClearing(object? sender, ContainerClearingEventArgs _) =>
        // Clearing the remembered tab target keeps keyboard navigation from aiming at
        // a cleared row.
        ModelList.ClearValue(KeyboardNavigation.TabOnceActiveElementProperty);

    private void OnProviderButtonClick(object? sender, RoutedEventArgs _) =>
        // Runs after the button did open the list or close it.
        Dispatcher.UIThread.Post(FocusViewedProvider);

    /// <summary>
    /// Focuses the row of the provider currently being viewed, but only if the click left the
    /// dropdown open.
    /// </summary>
    private void FocusViewedProvider()
    {
        if (DataContext is ModelPickerViewModel picker && picker.IsProviderListOpen && picker.ViewedProvider is { } viewed)
        {
            FocusRow(ProviderList, picker.Providers.IndexOf(viewed), NavigationMethod.Unspecified);
        }
    }

    private void OnProviderRowClick(object? sender, RoutedEventArgs _) =>
        // Runs after the row's command; focus goes back to the provider button.
        Dispatcher.UIThread.Post(() => ProviderButton.Focus(NavigationMethod.Unspecified));
}
