using System;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Prisarix.ASU.AiBridge;
using Prisarix.ASU.AiBridge.Localization;
using Prisarix.ASU.AiBridge.Relay;
using Prisarix.ASU.AiChat.Localization;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiChat;
using Prisarix.CAE.AiChat.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using AiAccess = Prisarix.CAE.AiBridge.Contract.AiAccess;

namespace Prisarix.ASU.AiChat;

/// <summary>
/// The chat's settings group for allowing external programs to connect —
/// the switch and, while the relay runs, its addresses.
/// </summary>
[Component]
public sealed class ExternalProgramsGroup : IAiSettingsGroup
{
    /// <summary>
    /// Id of the switch; Owns and ApplyAsync both match on it.
    /// </summary>
    private const string ExternalId = "external";
    private readonly IAiAccessStore _access;
    private readonly IExternalAccess _external;
    private readonly IHttpRelaySetup _relaySetup;

    /// <param name="access">The store of the access rules.</param>
    /// <param name="external">The service that keeps the external access while the process is up.</param>
    /// <param name="relaySetup">The setup of the relay for local programs.</param>
    public ExternalProgramsGroup(
        IAiAccessStore access,
        IExternalAccess external,
        IHttpRelaySetup relaySetup
    )
    {
        Guard.ThrowIf.Argument.IsNull(access, nameof(access));
        Guard.ThrowIf.Argument.IsNull(external, nameof(external));
        Guard.ThrowIf.Argument.IsNull(relaySetup, nameof(relaySetup));
        _access = access;
        _external = external;
        _relaySetup = relaySetup;
        // Changes of the external access are passed on as this group's own Changed, with this
        // group as the sender, so the settings view rebuilds.
        _external.Changed += (_, _) => Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <inheritdoc/>
    public event EventHandler? Changed;

    /// <inheritdoc/>
    public Prisarix.AgentChat.Products.SettingsGroup Describe() => new(
        AsuAiChatLocalizationDictionary.ВнешниеПрограммы.GetLocalizedString(),
        Settings(_access.Current)
    );

    /// <inheritdoc/>
    public bool Owns(string settingId)
    {
        Guard.ThrowIf.Argument.IsNull(settingId, nameof(settingId));
        return settingId == ExternalId;
    }

    /// <inheritdoc/>
    public async Task<string?> ApplyAsync(Prisarix.AgentChat.Products.ProductSetting setting)
    {
        Guard.ThrowIf.Argument.IsNull(setting, nameof(setting));
        // Only a flag setting with the external id is accepted; any other setting throws, so Owns
        // and ApplyAsync must agree on the id.
        return setting is Prisarix.AgentChat.Products.FlagSetting
                flag && setting.Id == ExternalId
            ? flag.Value
                ? await TurnOnAsync()
                : TurnOff()
            : throw new ArgumentException(
                $"The group has no setting '{setting.Id}' of this kind",
                nameof(setting)
            );
    }

    /// <summary>The switch, and — while the relay runs — the addresses of the relay.</summary>
    /// <param name="access">The current access rules.</param>
    private ImmutableArray<Prisarix.AgentChat.Products.ProductSetting> Settings(AiAccess access)
    {
        var toggle = new Prisarix.AgentChat.Products.FlagSetting(
            ExternalId,
            AsuAiChatLocalizationDictionary.РазрешитьПодключение.GetLocalizedString(),
            AsuAiChatLocalizationDictionary.КакиеПрограммыПодключаются.GetLocalizedString(),
            access.External
        );

        // The address rows are shown only while the relay exists; without it the group holds the
        // switch alone.
        return _external.Relay is not { } relay
            ? [toggle]
            : [
                toggle,
                new Prisarix.AgentChat.Products.ReadOnlyTextSetting(
                    "http",
                    BridgeRelayLocalizationDictionary.Http.GetLocalizedString(),
                    null,
                    relay.State.StreamableHttpUrl
                ),
                new Prisarix.AgentChat.Products.ReadOnlyTextSetting(
                    "sse",
                    BridgeRelayLocalizationDictionary.Sse.GetLocalizedString(),
                    null,
                    relay.State.SseUrl
                ),
                new Prisarix.AgentChat.Products.ReadOnlyTextSetting(
                    "stdio",
                    BridgeRelayLocalizationDictionary.Stdio.GetLocalizedString(),
                    null,
                    _relaySetup.Installed
                ),
            ];
    }

    /// <summary>Prepares the connection, parting from the saving if nothing can be written.</summary>
    /// <returns>The result of the preparation.</returns>
    private async Task<string?> TurnOnAsync()
    {
        // Only I/O and access failures thrown while starting the switch count as a setting not
        // saved; any other exception goes up to the caller.
        Task<HttpRelayStart> switching;
        try { switching = _external.TurnOnAsync(); }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        { return NotSaved(exception); }

        HttpRelayStart? start;
        try
        {
            // Faults raised while awaiting are reported as a connection prepared in part, with the
            // exception's message, and never as not saved.
            start = await switching;
        }
        catch (Exception exception)
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                AsuAiBridgeLocalizationDictionary.ПодключениеПодготовленоЧастично.GetLocalizedString(),
                exception.Message
            );
        }

        // A null result gives the not-prepared text, a relay that did not start or is not
        // installed gives its own message, and any other result gives null, meaning no message.
        return start switch
        {
            null => AsuAiBridgeLocalizationDictionary.ПодключениеНеПодготовлено.GetLocalizedString(),
            RelayNotStarted or RelayNotInstalled => start.Message,
            _ => null,
        };
    }

    /// <summary>Closes the gate, parting from the saving if nothing can be written.</summary>
    /// <returns><see langword="null"/> unless the change could not be saved.</returns>
    private string? TurnOff()
    {
        // Only I/O and access failures are turned into the not-saved text; other exceptions
        // propagate.
        try
        {
            _external.TurnOff();
            return null;
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        { return NotSaved(exception); }
    }

    /// <summary>The lead-in to the reason of a saving not kept.</summary>
    private static string NotSaved(Exception exception) => string.Format(
        CultureInfo.CurrentCulture,
        AiChatLocalizationDictionary.НеСохранено.GetLocalizedString(),
        exception.Message
    );
}
