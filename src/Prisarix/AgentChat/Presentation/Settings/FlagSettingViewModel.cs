using System;
using System.Threading.Tasks;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// Toggles a yes or no setting.
/// </summary>
internal sealed class FlagSettingViewModel : SettingViewModel
{
    /// <summary>
    /// Toggles a yes or no setting.
    /// </summary>
    public FlagSettingViewModel(FlagSetting setting,
                                    Func<ProductSetting, Task> apply, Action<Exception> onError) : base(setting)
    {
        Guard.ThrowIf.Argument.IsNull(setting, nameof(setting));
        Guard.ThrowIf.Argument.IsNull(apply, nameof(apply));
        Guard.ThrowIf.Argument.IsNull(onError, nameof(onError));

        IsChecked = setting.Value;
        // The toggle applies the opposite of the value captured at construction; the view model
        // must be rebuilt to toggle again from the new value.
        ToggleCommand = new AsyncCommand(
            () => apply(new FlagSetting(setting.Id, setting.Label, setting.Hint, !setting.Value)),
            static () => true, onError);
    }

    /// <summary>
    /// Whether the setting is enabled.
    /// </summary>
    public bool IsChecked { get; }

    /// <summary>
    /// Turns the setting on or off.
    /// </summary>
    public AsyncCommand ToggleCommand { get; }
}
