using System;
using System.Threading.Tasks;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// Turns a product's setting definitions into what the settings window shows: which control each
/// setting has, and what it calls when it changes.
/// </summary>
internal sealed class SettingViewModelFactory : IProductSettingVisitor<SettingViewModel>
{
    /// <summary>
    /// Every control hands its changed setting here; the returned task is what the control awaits.
    /// </summary>
    private readonly Func<ProductSetting, Task> _apply;
    private readonly IClipboardWriter _clipboard;
    private readonly IChatLog _log;
    /// <summary>
    /// Shared by all controls so every failed command is reported in one place.
    /// </summary>
    private readonly Action<Exception> _onError;

    /// <summary>
    /// Creates a factory.
    /// </summary>
    /// <param name="apply">Takes a changed value.</param>
    /// <param name="clipboard">The system clipboard.</param>
    /// <param name="log">The log read-only text failures are written to.</param>
    /// <param name="onError">Called when a command could not be carried out.</param>
    public SettingViewModelFactory(
        Func<ProductSetting, Task> apply,
        IClipboardWriter clipboard,
        IChatLog log,
        Action<Exception> onError)
    {
        Guard.ThrowIf.Argument.IsNull(apply);
        Guard.ThrowIf.Argument.IsNull(clipboard);
        Guard.ThrowIf.Argument.IsNull(log);
        Guard.ThrowIf.Argument.IsNull(onError);

        _apply = apply;
        _clipboard = clipboard;
        _log = log;
        _onError = onError;
    }

    /// <inheritdoc cref="IProductSettingVisitor{TResult}.Visit(FlagSetting)" />
    public SettingViewModel Visit(FlagSetting setting)
    {
        Guard.ThrowIf.Argument.IsNull(setting);
        return new FlagSettingViewModel(setting, _apply, _onError);
    }

    /// <inheritdoc cref="IProductSettingVisitor{TResult}.Visit(ChoiceSetting)" />
    public SettingViewModel Visit(ChoiceSetting setting)
    {
        Guard.ThrowIf.Argument.IsNull(setting);
        return new ChoiceSettingViewModel(setting, _apply, _onError);
    }

    /// <inheritdoc cref="IProductSettingVisitor{TResult}.Visit(ReadOnlyTextSetting)" />
    public SettingViewModel Visit(ReadOnlyTextSetting setting)
    {
        Guard.ThrowIf.Argument.IsNull(setting);
        // Only read-only text needs the clipboard and log, to copy its text and record failures.
        return new ReadOnlyTextSettingViewModel(setting, _clipboard, _log, _onError);
    }
}
