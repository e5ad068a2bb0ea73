/*
 * Builds the product's AI settings page and writes the user's changes back to the stored model
 * rights or to external-program access. Describe takes one snapshot of the rights. It turns each
 * entry of Rights into a choice whose options come from Modes, then adds a group for external
 * programs. ApplyAsync routes an incoming setting by type and id: the external flag switches
 * access, and a known rights id is mapped back to a mode and saved. Every apply returns null on
 * success or a localized message to show instead.
 */
using System.Collections.Immutable;
using System.Globalization;
using System.Threading.Tasks;
using Prisarix.AgentChat.Products;
using Prisarix.ASU.AiBridge;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.AiBridge.Localization;
using Prisarix.ASU.AiBridge.Relay;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.ASU.AiChat.Localization;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiChat;

[Component]
public sealed class AiSettingsSection
    : IAiSettingsSection
{
    private readonly IAiAccessStore _access;
    /// <summary>
    /// Its Changed event is forwarded as this section's Changed; inside this class that is the only
    /// source of Changed.
    /// </summary>
    private readonly IExternalAccess _external;
    private readonly IHttpRelaySetup _relaySetup;

    /// <summary>
    /// Used both for the flag built in External and for the pattern in ApplyAsync, so the two must
    /// stay equal for the flag to be applied.
    /// </summary>
    private const string ExternalId = "external";

    /// <summary>
    /// Какие права продукта показывает страница управления, с подписями его вкладок.
    /// Какая настройка за каким правом стоит, решает список прав, а не эта страница, —
    /// поэтому в ней не обязательно столько же строк, сколько в определении.
    /// </summary>
    private static readonly ImmutableArray<(ToolKind Kind, AsuAiChatLocalizationDictionary Setting, AsuAiChatLocalizationDictionary Question)> Rights = ImmutableArray.Create
    (
        (ToolKind.Add, AsuAiChatLocalizationDictionary.Добавлять, AsuAiChatLocalizationDictionary.ЧтоМодельДобавляет),
        (ToolKind.Edit, AsuAiChatLocalizationDictionary.Править, AsuAiChatLocalizationDictionary.ЧтоМодельПравит),
        (ToolKind.Delete, AsuAiChatLocalizationDictionary.Удалять, AsuAiChatLocalizationDictionary.ЧтоМодельУдаляет)
    );

    /// <summary>
    /// Какие варианты есть у права и как с ними разговаривает пользователь.
    /// </summary>
    private static readonly ImmutableArray<(AccessMode Mode, string Value, AsuAiChatLocalizationDictionary Label)> Modes = ImmutableArray.Create
    (
        (AccessMode.Allow, "allow", AsuAiChatLocalizationDictionary.Можно),
        (AccessMode.Ask, "ask", AsuAiChatLocalizationDictionary.Спрашивать),
        (AccessMode.Deny, "deny", AsuAiChatLocalizationDictionary.Нельзя)
    );

    public AiSettingsSection
    (
        IAiAccessStore access,
        IExternalAccess external,
        IHttpRelaySetup relaySetup
    )
    {
        Guard.ThrowIf.Argument.IsNull(access);
        Guard.ThrowIf.Argument.IsNull(external);
        Guard.ThrowIf.Argument.IsNull(relaySetup);
        _access = access;
        _external = external;
        _relaySetup = relaySetup;

        // Доступ внешних программ могут переключить и снаружи, пока продукт запущен, —
        // страница должна отражать это состояние.
        _external.Changed += (_, _) => Changed?.Invoke(this, System.EventArgs.Empty);
    }

    public event System.EventHandler Changed;

    public SettingsSection Describe()
    {
        // Read once so every choice and the external flag describe the same rights.
        AiAccess access = _access.Current;
        // Capacity equals Rights.Length and the loop adds exactly one item per entry, which
        // MoveToImmutable requires; any other count makes it throw.
        var rights = ImmutableArray.CreateBuilder<ProductSetting>(Rights.Length);
        foreach ((ToolKind kind, AsuAiChatLocalizationDictionary setting, AsuAiChatLocalizationDictionary question) in Rights)
        {
            // Each choice is keyed by the kind's Id, which KindOf later uses to map an applied
            // setting back; the selected value is the Modes string for the kind's current mode,
            // e.g. a kind in Ask mode gets "ask".
            rights.Add
            (
                new ChoiceSetting
                (
                    kind.Id,
                    setting.GetLocalizedString(),
                    question.GetLocalizedString(),
                    Choices(),
                    IdOf(kind.ModeIn(access))
                )
            );
        }

        return new
        (
            AsuAiChatLocalizationDictionary.НазваниеПродукта.GetLocalizedString(),
            ImmutableArray.Create
            (
                new SettingsGroup
                (
                    AsuAiChatLocalizationDictionary.ПраваМоделиВПроекте.GetLocalizedString(),
                    rights.MoveToImmutable()
                ),
                new SettingsGroup
                (
                    AsuAiChatLocalizationDictionary.ВнешниеПрограммы.GetLocalizedString(),
                    External(access)
                )
            )
        );
    }

    /// <summary>
    /// Returns null when the change took effect and a localized message when it did not; a setting
    /// type or id the section does not know throws ArgumentException.
    /// </summary>
    public async Task<string> ApplyAsync(ProductSetting setting)
    {
        Guard.ThrowIf.Argument.IsNull(setting);
        // A ChoiceSetting stores a copy of the current rights with only that kind's mode replaced;
        // a FlagSetting with any other id falls to the throwing arm.
        return setting switch
        {
            FlagSetting { Id: ExternalId } flag
                => flag.Value ? await TurnOnAsync() : TurnOff(),
            ChoiceSetting { Id: var id } choice when KindOf(id) is { } kind
                => Save(kind.With(_access.Current, ModeOf(choice))),
            _ => throw new System.ArgumentException
            (
                $"The section has no setting '{setting.Id}' of this kind",
                nameof(setting)
            )
        };
    }

    /// <summary>
    /// Показывает, как внешние программы подключаются к проекту: разрешено ли это,
    /// а пока посредник запущен, — его адреса и команду запуска.
    /// </summary>
    private ImmutableArray<ProductSetting> External(AiAccess access)
    {
        // The item count varies, one flag alone or four while the relay is present, so the builder
        // has no fixed capacity and ToImmutable is used.
        var settings = ImmutableArray.CreateBuilder<ProductSetting>();
        settings.Add
        (
            new FlagSetting
            (
                ExternalId,
                AsuAiChatLocalizationDictionary.РазрешитьПодключение.GetLocalizedString(),
                AsuAiChatLocalizationDictionary.КакиеПрограммыПодключаются.GetLocalizedString(),
                access.External
            )
        );

        // Адреса есть, только пока посредник запущен.
        if (_external.Relay is { State: var relay })
        {
            settings.Add
            (
                new ReadOnlyTextSetting("http", BridgeRelayLocalizationDictionary.URL.GetLocalizedString(), null, relay.StreamableHttpUrl)
            );

            settings.Add
            (
                new ReadOnlyTextSetting("sse", BridgeRelayLocalizationDictionary.URLSse.GetLocalizedString(), null, relay.SseUrl)
            );

            settings.Add
            (
                new ReadOnlyTextSetting
                (
                    "stdio",
                    BridgeRelayLocalizationDictionary.ЗапуститьCmd.GetLocalizedString(),
                    null,
                    _relaySetup.Installed
                )
            );
        }

        return settings.ToImmutable();
    }

    /// <summary>
    /// A synchronous IO or access failure before a task exists becomes the not-saved message, while
    /// any failure while awaiting is formatted into a different localized message.
    /// </summary>
    private async Task<string?> TurnOnAsync()
    {
        Task<HttpRelayStart?> starting;
        try
        {
            starting = _external.TurnOnAsync();
        }
        catch (System.Exception exception) when (exception is System.IO.IOException or System.UnauthorizedAccessException)
        {
            return NotSaved(exception);
        }

        HttpRelayStart? start;
        try
        {
            start = await starting;
        }
        catch (System.Exception exception)
        {
            return string.Format
            (
                CultureInfo.CurrentCulture,
                AsuAiBridgeLocalizationDictionary._53.GetLocalizedString(),
                exception.Message
            );
        }

        // RelayNotStarted or RelayNotInstalled passes its own Message through, a null start gets a
        // fixed localized message, and any other result counts as success.
        return start switch
        {
            RelayNotStarted or RelayNotInstalled => start.Message,
            null => AsuAiBridgeLocalizationDictionary._52.GetLocalizedString(),
            _ => null
        };
    }

    /// <summary>
    /// IO and access errors become the not-saved message; other exceptions propagate to the caller.
    /// </summary>
    private string? TurnOff()
    {
        try
        {
            _external.TurnOff();
            return null;
        }
        catch (System.Exception exception) when (exception is System.IO.IOException or System.UnauthorizedAccessException)
        {
            return NotSaved(exception);
        }
    }

    /// <summary>
    /// Same contract as TurnOff: null once the store accepts the rights, the not-saved message on
    /// IO or access errors.
    /// </summary>
    private string? Save(AiAccess access)
    {
        try
        {
            _access.Save(access);
            return null;
        }
        catch (System.Exception exception) when (exception is System.IO.IOException or System.UnauthorizedAccessException)
        {
            return NotSaved(exception);
        }
    }

    /// <summary>
    /// Linear search by Id; an id not listed in Rights gives null, so the ChoiceSetting arm in
    /// ApplyAsync does not match.
    /// </summary>
    private static ToolKind? KindOf(string id)
    {
        foreach ((ToolKind kind, _, _) in Rights)
        {
            if (kind.Id == id)
            {
                return kind;
            }
        }

        return null;
    }

    /// <summary>
    /// Exact, case-sensitive comparison with the Modes strings: "ask" gives AccessMode.Ask, while
    /// "Ask" or any unknown value throws.
    /// </summary>
    private static AccessMode ModeOf(ChoiceSetting choice)
    {
        foreach ((AccessMode mode, string value, _) in Modes)
        {
            if (value == choice.Value)
            {
                return mode;
            }
        }

        throw new System.ArgumentException
        (
            $"The setting '{choice.Id}' has no choice '{choice.Value}'",
            nameof(choice)
        );
    }

    /// <summary>
    /// Inverse of ModeOf; a mode missing from Modes throws rather than leaving no choice selected.
    /// </summary>
    private static string IdOf(AccessMode mode)
    {
        foreach ((AccessMode m, string value, _) in Modes)
        {
            if (m == mode)
            {
                return value;
            }
        }

        throw new System.ArgumentOutOfRangeException(nameof(mode), mode, "The mode has no choice");
    }

    /// <summary>
    /// Offers the options in Modes order, allow, ask, deny, each with its localized label.
    /// </summary>
    private static ImmutableArray<SettingChoice> Choices()
    {
        var choices = ImmutableArray.CreateBuilder<SettingChoice>(Modes.Length);
        foreach ((_, string value, AsuAiChatLocalizationDictionary label) in Modes)
        {
            choices.Add(new SettingChoice(value, label.GetLocalizedString()));
        }

        return choices.MoveToImmutable();
    }

    /// <summary>
    /// The exception message fills the template's first placeholder, formatted with the current
    /// culture.
    /// </summary>
    private static string NotSaved(System.Exception exception)
    {
        return string.Format
        (
            CultureInfo.CurrentCulture,
            AsuAiChatLocalizationDictionary.ПраваНеСохранились_0.GetLocalizedString(),
            exception.Message
        );
    }
}
