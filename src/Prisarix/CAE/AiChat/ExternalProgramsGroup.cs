/*
 * Provides one settings group that controls whether external programs may connect. While a relay
 * exists, the group also shows its HTTP and SSE addresses and the stdio command as read-only text.
 * Describe builds the settings from the current access store. ApplyAsync accepts only the flag and
 * turns external access on or off. It returns null on success or a localized error text on
 * failure. Changes reported by the external access object are raised again as this group's
 * Changed, so the view can describe the group again.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Prisarix.AgentChat.Products;
using Prisarix.CAE.AiBridge;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiBridge.Localization;
using Prisarix.CAE.AiBridge.Relay;
using Prisarix.CAE.AiChat.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.AiChat;

/// Внешние программы: из каких программ можно подключаться к программе BIM, и адреса подключения
[Component]
public sealed class ExternalProgramsGroup : IAiSettingsGroup
{
    private const string ExternalId = "external";

    private readonly IAiAccessStore _access;
    private readonly IExternalAccess _external;
    private readonly IHttpRelaySetup _relaySetup;

    public ExternalProgramsGroup(IAiAccessStore access, IExternalAccess external, IHttpRelaySetup relaySetup)
    {
        Guard.ThrowIf.Argument.IsNull(access);
        Guard.ThrowIf.Argument.IsNull(external);
        Guard.ThrowIf.Argument.IsNull(relaySetup);

        _access = access;
        _external = external;
        _relaySetup = relaySetup;
        // The original sender and arguments are dropped; listeners only learn that the description
        // may now differ.
        _external.Changed += (_, _) => Changed?.Invoke(this, EventArgs.Empty);
    }

    public event System.EventHandler? Changed;

    /// <inheritdoc />
    public SettingsGroup Describe() =>
        new(AiChatLocalizationDictionary.ВнешниеПрограммы.GetLocalizedString(), Settings(_access.Current));

    /// <inheritdoc />
    public bool Owns(string settingId)
    {
        Guard.ThrowIf.Argument.IsNull(settingId);

        // Only the flag id is owned, so Owns returns false for the read-only http, sse and stdio
        // ids.
        return settingId == ExternalId;
    }

    /// <inheritdoc />
    public async Task<string?> ApplyAsync(ProductSetting setting)
    {
        Guard.ThrowIf.Argument.IsNull(setting);

        // True awaits TurnOnAsync and false calls TurnOff synchronously. Any other id or setting
        // kind, including a read-only address, throws ArgumentException instead of returning an
        // error text.
        return setting is FlagSetting flag && setting.Id == ExternalId
            ? flag.Value ? await TurnOnAsync() : TurnOff()
            : throw new ArgumentException($"The group has no setting '{setting.Id}' of this kind", nameof(setting));
    }

    private ImmutableArray<ProductSetting> Settings(AiAccess access)
    {
        FlagSetting flag = new(
            ExternalId,
            AiChatLocalizationDictionary.РазрешитьПодключение.GetLocalizedString(),
            AiChatLocalizationDictionary.КакиеПрограммыПодключаются.GetLocalizedString(),
            access.External);

        // When Relay is null, only the flag is listed. Otherwise the addresses are read from the
        // relay state on every call.
        return _external.Relay is not { } relay
            ? ImmutableArray.Create<ProductSetting>(flag)
            : ImmutableArray.Create<ProductSetting>(
                flag,
                new ReadOnlyTextSetting("http", BridgeRelayLocalizationDictionary.АдресHttp.GetLocalizedString(), null, relay.State.StreamableHttpUrl),
                new ReadOnlyTextSetting("sse", BridgeRelayLocalizationDictionary.АдресSse.GetLocalizedString(), null, relay.State.SseUrl),
                new ReadOnlyTextSetting("stdio", BridgeRelayLocalizationDictionary.КомандаStdio.GetLocalizedString(), null, _relaySetup.StdioCommand));
    }

    private async Task<string?> TurnOnAsync()
    {
        Task<HttpRelayStart> task;

        // Exceptions thrown before a task is returned are handled apart from those of the awaited
        // task. Here, only IO and access errors become the not-saved text; any other exception
        // propagates.
        try
        {
            task = _external.TurnOnAsync();
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return NotSaved(exception);
        }

        HttpRelayStart? start;

        try
        {
            start = await task;
        }
        catch (Exception exception)
        {
            // Any failure of the awaited start is reported as the program not starting, with the
            // exception message inserted.
            return string.Format(CultureInfo.CurrentCulture, AiBridgeLocalizationDictionary.ПрограммаНеЗапустилась.GetLocalizedString(), exception.Message);
        }

        // RelayNotInstalled and RelayNotStarted return their own message. Any other non-null
        // result means success (null). A null result yields the program-started text.
        return start switch
        {
            RelayNotInstalled or RelayNotStarted => start.Message,
            not null => null,
            _ => AiBridgeLocalizationDictionary.ПрограммаЗапущена.GetLocalizedString()
        };
    }

    /// <summary>
    /// IO or access errors while turning off become the not-saved text; other exceptions propagate.
    /// </summary>
    private string? TurnOff()
    {
        try
        {
            _external.TurnOff();
            return null;
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return NotSaved(exception);
        }
    }

    /// <summary>
    /// The exception message fills the {0} placeholder, formatted with the current culture.
    /// </summary>
    private static string NotSaved(Exception exception) => string.Format(
        CultureInfo.CurrentCulture, AiChatLocalizationDictionary.ПраваНеСохранились_0.GetLocalizedString(), exception.Message);
}
