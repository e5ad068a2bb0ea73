using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// A product setting as the settings window shows it: its label and its value, and the message
/// that says why the value cannot be taken, when it cannot.
/// </summary>
internal abstract class SettingViewModel : ViewModel
{
    private string? _error;

    /// <summary>
    /// Creates the model for a definition.
    /// </summary>
    /// <param name="setting">The definition.</param>
    protected SettingViewModel(ProductSetting setting)
    {
        // Label and hint are copied once; later changes to the definition are not reflected.
        Guard.ThrowIf.Argument.IsNull(setting);

        Id = setting.Id;
        Label = setting.Label;
        Hint = setting.Hint;
    }

    /// <summary>
    /// The setting's identifier.
    /// </summary>
    public string Id { get; }

    /// <summary>
    /// The label the settings window shows beside the control.
    /// </summary>
    public string Label { get; }

    /// <summary>
    /// The line of more detail the settings window may show; <see langword="null" /> when there is
    /// none.
    /// </summary>
    public string? Hint { get; }

    /// <summary>
    /// The message that says why the value cannot be taken; <see langword="null" /> when it can.
    /// </summary>
    public string? Error
    {
        get => _error;
        // Public so the control subclasses and their callers can set or clear it as a value is
        // taken or refused.
        set => SetProperty(ref _error, value);
    }
}
