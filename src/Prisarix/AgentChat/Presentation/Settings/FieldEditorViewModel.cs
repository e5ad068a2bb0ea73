using System;
using System.Globalization;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// Edits a configuration field.
/// </summary>
internal sealed class FieldEditorViewModel : ViewModel
{
    string _value;

    /// <summary>
    /// Edits a configuration field.
    /// </summary>
    internal FieldEditorViewModel(ProviderField field, string value)
    {
        Guard.ThrowIf.Argument.IsNull(field, nameof(field));

        Id = field.Id;
        // Label and hint are resolved once for the current UI culture, so a later culture change
        // needs a new editor.
        Label = field.Label.For(CultureInfo.CurrentUICulture);
        Hint = field.Hint?.For(CultureInfo.CurrentUICulture);
        // A null value shows as an empty field, so Value is never null.
        _value = value ?? "";
    }

    /// <summary>
    /// Raised when the value changes.
    /// </summary>
    internal event EventHandler Changed;

    /// <summary>
    /// The field name.
    /// </summary>
    public string Label { get; }

    /// <summary>
    /// Instructions for filling the field.
    /// </summary>
    public string Hint { get; }

    /// <summary>
    /// The field value.
    /// </summary>
    public string Value
    {
        get { return _value; }
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            // Changed is raised only when the text really differs, so listeners do not react to
            // repeated identical values.
            if (SetProperty(ref _value, value))
                Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The identifier the provider reads the field under.
    /// </summary>
    internal string Id { get; }
}
