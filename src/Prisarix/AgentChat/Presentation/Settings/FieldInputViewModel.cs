using System;
using System.Globalization;
using System.Windows.Input;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// Receives the response to a configuration prompt.
/// </summary>
internal sealed class FieldInputViewModel : ViewModel
{
    /// <summary>
    /// The response starts empty rather than null, keeping Input non-null like its setter requires.
    /// </summary>
    string _input = "";

    /// <summary>
    /// Receives the response to a configuration prompt.
    /// </summary>
    internal FieldInputViewModel(ProviderField field, ICommand saveCommand)
    {
        Guard.ThrowIf.Argument.IsNull(field, nameof(field));
        Guard.ThrowIf.Argument.IsNull(saveCommand, nameof(saveCommand));

        Id = field.Id;
        Label = field.Label.For(CultureInfo.CurrentUICulture);
        Hint = field.Hint?.For(CultureInfo.CurrentUICulture);
        // The save command comes from the caller, so this view model only collects the response
        // and never stores it itself.
        SaveCommand = saveCommand;
    }

    /// <summary>
    /// Raised when the response changes.
    /// </summary>
    internal event EventHandler Changed;

    /// <summary>
    /// The prompt.
    /// </summary>
    public string Label { get; }

    /// <summary>
    /// Instructions for responding.
    /// </summary>
    public string Hint { get; }

    /// <summary>
    /// The response.
    /// </summary>
    public string Input
    {
        get { return _input; }
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            // Changed fires only on an actual change, so setting the same text again triggers
            // nothing.
            if (SetProperty(ref _input, value))
                Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Confirms the response.
    /// </summary>
    public ICommand SaveCommand { get; }

    /// <summary>
    /// The identifier the provider reads the response under.
    /// </summary>
    internal string Id { get; }
}
