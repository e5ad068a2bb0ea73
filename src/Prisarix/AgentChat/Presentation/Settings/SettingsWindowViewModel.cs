using System;
using System.Collections.Immutable;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// The settings window itself: its sidebar of pages and which page is showing. It creates none of
/// the pages; they are handed in. The models page and the memory page tell the window that their
/// work is over.
/// </summary>
internal sealed class SettingsWindowViewModel : ViewModel
{
    private readonly ProductSettingsViewModel? _product;
    private SettingsPageViewModel _selectedPage;
    private bool _isOpen;

    /// <summary>
    /// Creates the window with the pages it offers.
    /// </summary>
    /// <param name="models">The page for the models and providers.</param>
    /// <param name="product">The page for the product's settings; <see langword="null" /> to have none.</param>
    /// <param name="memory">The memory page.</param>
    /// <param name="tools">The page for the tools.</param>
    public SettingsWindowViewModel(
        SettingsViewModel models,
        ProductSettingsViewModel? product,
        MemorySettingsViewModel memory,
        ToolsPageViewModel tools)
    {
        Guard.ThrowIf.Argument.IsNull(models);
        Guard.ThrowIf.Argument.IsNull(memory);
        Guard.ThrowIf.Argument.IsNull(tools);

        Models = models;
        _product = product;
        Memory = memory;
        Tools = tools;
        // The product page is optional, so the sidebar has three or four entries with models
        // always first.
        Pages = product is null
            ? [models, memory, tools]
            : [models, product, memory, tools];
        _selectedPage = models;

        // Only these two pages can ask the window to close.
        Models.Closed += OnPageClosed;
        Memory.Closed += OnPageClosed;
    }

    /// <summary>
    /// Raised when the window should be shown, brought up on top of everything and given the
    /// keyboard.
    /// </summary>
    public event EventHandler? OpenRequested;

    /// <summary>
    /// Raised when the window should be closed.
    /// </summary>
    public event EventHandler? CloseRequested;

    /// <summary>
    /// The models page; the window offers the providers' pages of it.
    /// </summary>
    public SettingsViewModel Models { get; }

    /// <summary>
    /// The memory page.
    /// </summary>
    public MemorySettingsViewModel Memory { get; }

    /// <summary>
    /// The page showing the tools.
    /// </summary>
    public ToolsPageViewModel Tools { get; }

    /// <summary>
    /// The pages the sidebar offers, in the order it offers them.
    /// </summary>
    public ImmutableArray<SettingsPageViewModel> Pages { get; }

    /// <summary>
    /// The page in the content region. The tools page is shown only while the window is open on
    /// it; leaving it hides it.
    /// </summary>
    public SettingsPageViewModel SelectedPage
    {
        get => _selectedPage;
        set
        {
            if (value is not null && SetProperty(ref _selectedPage, value))
            {
                // The tools page is told on every page switch so it is shown only while it is the
                // page in view.
                UpdateTools();
            }
        }
    }

    /// <summary>
    /// A value indicating whether the window is open; the view reacts to the change.
    /// </summary>
    public bool IsOpen
    {
        get => _isOpen;
        private set => SetProperty(ref _isOpen, value);
    }

    /// <summary>
    /// Opens the window showing the models page as it stands, so a file change made by hand is
    /// shown the next time. The memory page is refreshed too.
    /// </summary>
    public void OpenModels()
    {
        Models.Reload();
        Open(Models);
    }

    /// <summary>
    /// Opens the window on the page of one provider.
    /// </summary>
    /// <param name="providerId">The provider's identifier.</param>
    public void OpenProvider(string providerId)
    {
        Guard.ThrowIf.Argument.IsNull(providerId);

        Models.OpenProvider(providerId);
        Open(Models);
    }

    /// <summary>
    /// Opens the window on the product page, or on the models page when there is none.
    /// </summary>
    public void OpenProduct()
    {
        Models.Reload();
        // The cast gives both operands of ?? one type.
        Open(_product ?? (SettingsPageViewModel)Models);
    }

    /// <summary>
    /// Records that the window was closed: reloads the models page from the file so a reopened
    /// window shows the disk and not the last unsaved form, and hides and resets the tools page.
    /// </summary>
    public void OnWindowClosed()
    {
        // Called after the window has closed, so unsaved edits never survive a reopen.
        Models.Reload();
        Tools.Hide();
        Tools.Reset();
        IsOpen = false;
    }

    /// <inheritdoc />
    protected override void FreeManagedResources()
    {
        Models.Closed -= OnPageClosed;
        Memory.Closed -= OnPageClosed;
    }

    private void Open(SettingsPageViewModel page)
    {
        // Every other page is refreshed before the page is selected and the window opened, so the
        // first thing shown is current.
        _product?.Refresh();
        Memory.Reload();
        // Set before IsOpen, so UpdateTools sees the old open state; selecting the tools page
        // while closed hides it.
        SelectedPage = page;
        IsOpen = true;
        OpenRequested?.Invoke(this, EventArgs.Empty);
    }

    private void OnPageClosed(object? sender, EventArgs __) => CloseRequested?.Invoke(this, EventArgs.Empty);

    private void UpdateTools()
    {
        // Shown only when both open and selected; otherwise it is hidden.
        if (IsOpen && ReferenceEquals(_selectedPage, Tools))
        {
            Tools.Show();
        }
        else
        {
            Tools.Hide();
        }
    }
}
