using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// Allows the user to choose one option in a list of choices.
/// </summary>
internal sealed class ChoiceSettingViewModel : SettingViewModel
{
    private readonly ChoiceSetting _setting;
    private readonly Func<ProductSetting, Task> _apply;

    /// <summary>
    /// Allows the user to choose one option in a list of choices.
    /// </summary>
    public ChoiceSettingViewModel(ChoiceSetting setting,
                                    Func<ProductSetting, Task> apply, Action<Exception> onError) : base(setting)
    {
        Guard.ThrowIf.Argument.IsNull(setting, nameof(setting));
        Guard.ThrowIf.Argument.IsNull(apply, nameof(apply));
        Guard.ThrowIf.Argument.IsNull(onError, nameof(onError));

        _setting = setting;
        _apply = apply;
        // Each option is built once from the setting's value at construction, so a new view model
        // is needed to show another selection.
        Options = setting.Choices
            .Select(choice => new ChoiceOptionViewModel(choice.Label, choice.Id == setting.Value,
                                                            () => SelectAsync(choice), onError))
            .ToImmutableArray();
    }

    /// <summary>
    /// The options to choose from.
    /// </summary>
    public ImmutableArray<ChoiceOptionViewModel> Options { get; }

    Task SelectAsync(SettingChoice choice)
    {
        // Selecting the current choice completes at once without calling apply; any other choice
        // is applied as a new setting that copies everything but the value.
        return choice.Id == _setting.Value ? Task.CompletedTask :
                _apply(new ChoiceSetting(_setting.Id, _setting.Label, _setting.Hint,
                                            _setting.Choices, choice.Id));
    }
}
