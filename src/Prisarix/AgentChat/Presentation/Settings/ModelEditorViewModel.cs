using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Prisarix.AgentChat.Settings;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// The model form: built-in editing state, the sanity rules, and the record read back from the form.
/// </summary>
internal sealed class ModelEditorViewModel : ViewModel
{
	/// <summary>The context window a new model starts from, in tokens.</summary>
	private const int NewContextWindow = 200000;

	/// <summary>The maximum output a new model starts from, in tokens.</summary>
	private const int NewMaxOutputTokens = 8000;

	/// <summary>The separator between the effort levels of the form and of the configuration file.</summary>
	private const char LevelSeparator = ',';

	/// <summary>
	/// Initializes a new instance of the <see cref="ModelEditorViewModel"/> class.
	/// </summary>
	/// <param name="model">The model being edited, or <see langword="null"/> for a new one.</param>
	internal ModelEditorViewModel(ModelSettings? model)
	{
		_id = model?.Id ?? "";
		// The starting numbers are written with the invariant culture, so that ParseCount, which
		// reads them with NumberStyles.None, accepts them back; a culture's group separator would
		// make the form invalid from the start.
		_contextWindow = (model?.ContextWindow ?? NewContextWindow).ToString(CultureInfo.InvariantCulture);
		_maxOutputTokens = (model?.MaxOutputTokens ?? NewMaxOutputTokens).ToString(CultureInfo.InvariantCulture);
		// The levels are joined with a comma and a space; ParseLevels splits on the comma and
		// trims, so the text reads back as the same levels.
		_efforts = model is null ? "" : string.Join(", ", model.Efforts);
		_effort = model?.Effort ?? "";
		_serverFallback = model?.ServerFallback ?? false;
		_images = model?.Images ?? false;
		// The error is found once here because Edit only checks again after a field actually
		// changes, so a new form with an empty identifier starts out with the error shown.
		_error = FindError();
	}

	/// <summary>Occurs when one of the fields of the form changes.</summary>
	internal event EventHandler? Changed;

	/// <summary>Gets the hint which describes the effort list.</summary>
	public string EffortLevelsHint
		=> Strings.EffortLevelsHint;

	/// <summary>Gets or sets the model identifier, as the provider knows it.</summary>
	public string Id
	{
		get => _id;
		set
		{
			ThrowIf.Argument.IsNull(value);
			Edit(ref _id, value);
		}
	}

	/// <summary>Gets or sets the context window, in tokens, as the provider advertises it.</summary>
	public string ContextWindow
	{
		get => _contextWindow;
		set
		{
			ThrowIf.Argument.IsNull(value);
			Edit(ref _contextWindow, value);
		}
	}

	/// <summary>Gets or sets the maximum output, in tokens, the model accepts.</summary>
	public string MaxOutputTokens
	{
		get => _maxOutputTokens;
		set
		{
			ThrowIf.Argument.IsNull(value);
			Edit(ref _maxOutputTokens, value);
		}
	}

	/// <summary>Gets or sets the effort levels, which the provider accepts, as the provider advertises them.</summary>
	public string Efforts
	{
		get => _efforts;
		set
		{
			ThrowIf.Argument.IsNull(value);
			Edit(ref _efforts, value);
		}
	}

	/// <summary>Gets or sets the effort the model starts from, as the provider advertises it.</summary>
	public string Effort
	{
		get => _effort;
		set
		{
			ThrowIf.Argument.IsNull(value);
			Edit(ref _effort, value);
		}
	}

	/// <summary>Gets or sets a value indicating whether unstated settings defer to the model's own defaults.</summary>
	public bool ServerFallback
	{
		get => _serverFallback;
		set => Edit(ref _serverFallback, value);
	}

	/// <summary>Gets or sets a value indicating whether the model accepts images.</summary>
	public bool Images
	{
		get => _images;
		set => Edit(ref _images, value);
	}

	/// <summary>Gets the reason why the model's form may not be saved, or <see langword="null"/> when it may be saved.</summary>
	public string? Error
	{
		get => _error;

		private set => SetProperty(ref _error, value);
	}

	/// <summary>
	/// Builds the model's record from what has been entered in the form.
	/// </summary>
	/// <returns>
	/// The record, or <see langword="null"/> when <see cref="Error"/> reports a value to change first.
	/// </returns>
	internal ModelSettings? Build()
	{
		// The counts are parsed again even though a null Error already proved them valid, because
		// FindError keeps only the message and not the numbers it read.
		if (Error is not null
			|| ParseCount(ContextWindow) is not { } contextWindow
			|| ParseCount(MaxOutputTokens) is not { } maxOutputTokens)
			return null;

		// An effort that is blank after trimming is stored as null, meaning no starting effort,
		// never as an empty string.
		string effort = Effort.Trim();

		return new ModelSettings(
			Id.Trim(),
			contextWindow,
			maxOutputTokens,
			ParseLevels(Efforts),
			effort.Length is 0 ? null : effort,
			ServerFallback,
			Images);
	}

	/// <summary>
	/// Turns the comma-separated text of the effort levels into the levels which the program keeps.
	/// </summary>
	/// <param name="text">The text which named the levels.</param>
	/// <returns>The effort levels, which the text named, in its order.</returns>
	private static ImmutableArray<string> ParseLevels(string text)
		=> [.. text.Split(LevelSeparator).Select(level => level.Trim()).Where(level => level.Length > 0)];

	/// <summary>
	/// Reads a positive amount of tokens out of the text of a form.
	/// </summary>
	/// <param name="text">The text which the field received.</param>
	/// <returns>The amount which the text named, or <see langword="null"/> when it does not.</returns>
	private static int? ParseCount(string text)
		=> int.TryParse(new string(text.Where(character => !char.IsWhiteSpace(character)).ToArray()), NumberStyles.None,
			CultureInfo.InvariantCulture, out int value) && value > 0
			? value
			: null;

	/// <summary>
	/// Names a field which does not hold a number.
	/// </summary>
	/// <param name="label">The caption of the field.</param>
	/// <returns>The text which names the field.</returns>
	private static string NumberInvalid(string label)
		=> string.Format(CultureInfo.CurrentCulture, Strings.NumberInvalid, label);

	/// <summary>
	/// Reports the reason why the fields may not be saved as they are.
	/// </summary>
	/// <returns>The reason, or <see langword="null"/> when they may be saved.</returns>
	private string? FindError()
	{
		// The checks run in the order the fields appear in the form, and only the first problem is
		// reported, so a later field's fault shows only once the earlier ones pass.
		if (Id.Trim().Length is 0)
			return Strings.ModelIdRequired;

		if (ParseCount(ContextWindow) is not { } contextWindow)
			return NumberInvalid(Strings.ContextWindowLabel);

		if (ParseCount(MaxOutputTokens) is not { } maxOutputTokens)
			return NumberInvalid(Strings.MaxOutputLabel);

		// The output may equal the context window: 8000 against 200000 passes, and 200000 against
		// 200000 passes too.
		return maxOutputTokens <= contextWindow ? FindEffortError() : Strings.MaxOutputTooLarge;
	}

	/// <summary>
	/// Reports the reason why the effort settings may not be saved as they are.
	/// </summary>
	/// <returns>The reason, or <see langword="null"/> when they may be saved.</returns>
	private string? FindEffortError()
	{
		ImmutableArray<string> levels = ParseLevels(Efforts);
		// Unknown levels are reported before repeated ones, and each time only the first offender
		// is named.
		string? unknown = levels.FirstOrDefault(level => !EffortLevels.IsKnown(level));

		if (unknown is not null)
			return string.Format(CultureInfo.CurrentCulture, Strings.EffortLevelUnknown, unknown);

		// The comparison is ordinal, so "High" and "high" count as two different levels here.
		if (levels.GroupBy(level => level, StringComparer.Ordinal).FirstOrDefault(group => group.Count() > 1) is { } repeated)
			return string.Format(CultureInfo.CurrentCulture, Strings.EffortLevelRepeated, repeated.Key);

		string effort = Effort.Trim();

		// With no levels listed, a blank effort is allowed; a non-blank one is reported as unknown
		// or, when it is a known level, as missing from the list, which is empty.
		if (levels.IsEmpty)
			return effort.Length is 0 ? null
				: !EffortLevels.IsKnown(effort)
					? string.Format(CultureInfo.CurrentCulture, Strings.EffortLevelUnknown, effort)
					: Strings.EffortNotInLevels;

		// A blank effort with levels listed is rejected too, because the empty string never
		// matches a level once blank entries are dropped.
		return !levels.Contains(effort, StringComparer.Ordinal) ? Strings.EffortNotInLevels : null;
	}

	/// <summary>
	/// Records an edit of one of the fields, checks the fields again and announces the change.
	/// </summary>
	/// <typeparam name="T">The type of the field.</typeparam>
	/// <param name="field">The storage of the field.</param>
	/// <param name="value">The new value of the field.</param>
	/// <param name="propertyName">
	/// The name of the property, whose value the parameter <paramref name="value"/> receives.
	/// </param>
	private void Edit<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
	{
		// An assignment that leaves the value as it was neither checks the form again nor raises
		// Changed.
		if (!SetProperty(ref field, value, propertyName))
			return;

		// Error is updated before Changed is raised, so a handler that reads Error sees the result
		// for the new value.
		Error = FindError();
		Changed?.Invoke(this, EventArgs.Empty);
	}
	/// <summary>The model identifier, as it is entered in the form.</summary>
	private string _id;

	/// <summary>The context window, in tokens, as it is entered in the form.</summary>
	private string _contextWindow;

	/// <summary>The maximum output, in tokens, as it is entered in the form.</summary>
	private string _maxOutputTokens;

	/// <summary>The effort levels, which the model accepts, as they are entered in the form.</summary>
	private string _efforts;

	/// <summary>The effort the model starts from, as it is entered in the form.</summary>
	private string _effort;

	/// <summary>A value indicating whether unstated settings defer to the model's own defaults, as it is now.</summary>
	private bool _serverFallback;

	/// <summary>A value indicating whether the model, as it is now, accepts images.</summary>
	private bool _images;

	/// <summary>The reason why the model's form may not be saved, or <see langword="null"/>.</summary>
	private string? _error;
}
