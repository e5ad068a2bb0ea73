using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Sessions;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// The settings page of a product, which describes its own settings and, when one changes, shows the result,
/// and tells about the rejection of a change otherwise.
/// </summary>
internal sealed class ProductSettingsViewModel : SettingsPageViewModel
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ProductSettingsViewModel"/> class.
	/// </summary>
	/// <param name="settings">The product's own settings.</param>
	/// <param name="productTitle">The title of the product, which the page bears before it describes any setting.</param>
	/// <param name="clipboard">The writer of the clipboard.</param>
	/// <param name="host">The host.</param>
	public ProductSettingsViewModel(IProductSettings settings, string productTitle, IClipboardWriter clipboard,
		ChatHost host)
	{
		ThrowIf.Argument.IsNull(settings);
		ThrowIf.Argument.IsNull(productTitle);
		ThrowIf.Argument.IsNull(clipboard);
		ThrowIf.Argument.IsNull(host);

		_settings = settings;
		_productTitle = productTitle;
		_host = host;
		// The factory gets ApplyAsync and OnCommandFailed, so each setting's page sends its
		// changes and failures back through this page.
		_factory = new SettingViewModelFactory(ApplyAsync, clipboard, host.Log, OnCommandFailed);
		// The product may raise SettingsChanged on any thread; the relay runs Refresh on the main
		// thread, where the groups are bound.
		_settingsChanged = new MainThreadRelay(Refresh, nameof(IProductSettings.SettingsChanged), host.Log);

		// The handler is subscribed last, after every field it uses has been set, and
		// FreeManagedResources removes it.
		_settings.SettingsChanged += OnSettingsChanged;
	}

	/// <summary>Gets the title of the settings page, which the program shows in its tree of pages.</summary>
	public override string Title
		=> _section?.Title ?? _productTitle;

	/// <summary>Gets the groups of the product's settings, in the order the product described them.</summary>
	public ImmutableArray<SettingsGroupViewModel> Groups
	{
		get => _groups;

		private set => SetProperty(ref _groups, value);
	}

	/// <summary>Gets the reason why <see cref="Groups"/> holds no description, or <see langword="null"/>.</summary>
	public string? Problem
	{
		get => _problem;

		private set => SetProperty(ref _problem, value);
	}

	/// <summary>Gets a value indicating whether the product applies a changed value, and has not finished yet.</summary>
	public bool IsApplying
	{
		get => _isApplying;

		private set => SetProperty(ref _isApplying, value);
	}

	/// <summary>
	/// Reads the groups again, as the product describes them now.
	/// </summary>
	public void Refresh()
	{
		SettingsSection section;
		ImmutableArray<SettingsGroupViewModel> groups;

		try
		{
			section = _settings.DescribeSettings();
			// The groups are built inside the try, so a failure in a setting's page is reported
			// just like a failure of the description itself.
			groups = [.. section.Groups.Select(CreateGroup)];
		}
		catch (Exception exception)
		{
			_host.Log.Write($"The product settings were not described: {exception}");
			// On failure the old groups are freed and the page shows none, with Problem giving the
			// reason.
			Show(null, []);
			Problem = string.Format(CultureInfo.CurrentCulture, Strings.ProductSettingsFailed, exception.Message);

			return;
		}

		Show(section, groups);
		Problem = null;
	}

	/// <summary>
	/// Frees the managed resources of the object.
	/// </summary>
	protected override void FreeManagedResources()
	{
		_settings.SettingsChanged -= OnSettingsChanged;
		_settingsChanged.Dispose();

		// Only the groups still shown are freed here; Show has already freed the ones it replaced.
		foreach (SettingsGroupViewModel group in Groups)
			group.Dispose();
	}

	/// <summary>
	/// Creates the page of one group, whose settings sit in the order it lists them.
	/// </summary>
	/// <param name="group">The group of the product's settings.</param>
	/// <returns>The page of the group.</returns>
	private SettingsGroupViewModel CreateGroup(SettingsGroup group)
		=> new(group.Title, [.. group.Settings.Select(setting => setting.Accept(_factory))]);

	/// <summary>
	/// Shows a description of the settings, and frees the pages which it replaced.
	/// </summary>
	/// <param name="section">The description of the product's settings, or <see langword="null"/>.</param>
	/// <param name="groups">The pages of its groups, or none of them.</param>
	private void Show(SettingsSection? section, ImmutableArray<SettingsGroupViewModel> groups)
	{
		// The old pages are freed only after the new ones are in place, so the bound view never
		// holds a disposed page.
		ImmutableArray<SettingsGroupViewModel> replaced = Groups;

		_section = section;
		Groups = groups;

		// Title comes from the section, so its change is announced by hand.
		OnPropertyChanged(nameof(Title));

		foreach (SettingsGroupViewModel group in replaced)
			group.Dispose();
	}

	/// <summary>
	/// Applies one changed value to the product, and shows the reading which the product reports after.
	/// </summary>
	/// <param name="setting">The changed setting.</param>
	private async Task ApplyAsync(ProductSetting setting)
	{
		// A change that arrives while another is still being applied is dropped, not queued.
		if (IsApplying)
			return;

		IsApplying = true;

		try
		{
			// ConfigureAwait(true) keeps the rest on the captured context, because Refresh and the
			// error below touch bound state.
			string? error = await ApplyToProductAsync(setting).ConfigureAwait(true);

			// The page is rebuilt from the product's own report, so the value shown is what the
			// product now holds, whether or not the change was taken.
			Refresh();

			// Refresh replaced the pages, so the setting is looked up again by its identifier to
			// attach the error; if it is gone, the error is not shown.
			SettingViewModel? reading = FindSetting(setting.Id);

			if (reading is not null)
				reading.Error = error;
		}
		finally
		{
			IsApplying = false;
		}
	}

	/// <summary>
	/// Applies one changed value to the product.
	/// </summary>
	/// <param name="setting">The changed setting.</param>
	/// <returns>
	/// The reason why the product did not take the value, or <see langword="null"/> when it did.
	/// </returns>
	private async Task<string?> ApplyToProductAsync(ProductSetting setting)
	{
		try
		{
			return await _settings.ApplySettingAsync(setting, _host.Shutdown).ConfigureAwait(true);
		}
		catch (Exception exception) when (exception is not OperationCanceledException || !_host.Shutdown.IsCancellationRequested)
		{
			_host.Log.Write($"The product did not apply setting '{setting.Id}': {exception}");

			return string.Format(CultureInfo.CurrentCulture, Strings.SettingNotApplied, exception.Message);
		}
	}

	/// <summary>
	/// Finds the page of a setting by the product's identifier of it.
	/// </summary>
	/// <param name="id">The identifier which the setting bears among the product's settings.</param>
	/// <returns>The page of the setting, or <see langword="null"/> when it is not among the groups.</returns>
	private SettingViewModel? FindSetting(string id)
		=> Groups.SelectMany(group => group.Settings).FirstOrDefault(setting => setting.Id == id);

	/// <summary>
	/// Handles a change of the product's settings.
	/// </summary>
	/// <param name="sender">The product's settings.</param>
	/// <param name="e">Additional event data.</param>
	private void OnSettingsChanged(object? sender, EventArgs e)
		=> _settingsChanged.Raise();

	/// <summary>
	/// Reports a problem, which a command of the page ran into, into the page and the log.
	/// </summary>
	/// <param name="exception">The problem.</param>
	private void OnCommandFailed(Exception exception)
	{
		_host.Log.Write($"The product settings command failed: {exception}");
		Problem = Strings.UnexpectedError;
	}

	/// <summary>The product's own settings.</summary>
	private readonly IProductSettings _settings;

	/// <summary>The title of the product.</summary>
	private readonly string _productTitle;

	/// <summary>The host.</summary>
	private readonly ChatHost _host;

	/// <summary>The builder of the pages of the product's own settings.</summary>
	private readonly SettingViewModelFactory _factory;

	/// <summary>The way of handling a change of the product's settings; the main thread only.</summary>
	private readonly MainThreadRelay _settingsChanged;

	/// <summary>The description which the groups show, or <see langword="null"/> when it is not shown yet.</summary>
	private SettingsSection? _section;

	/// <summary>The pages of the product's settings, in the order the product described them.</summary>
	private ImmutableArray<SettingsGroupViewModel> _groups = [];

	/// <summary>The reason why <see cref="Groups"/> holds no description, or <see langword="null"/>.</summary>
	private string? _problem;

	/// <summary>A value indicating whether the product applies a changed value, and has not finished yet.</summary>
	private bool _isApplying;
}
