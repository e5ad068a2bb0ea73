/*
 * Builds the chat's settings section and applies changes made in it. Describe puts a rights group
 * first, with one three-way choice per configurable tool kind read from the current access. Each
 * injected group's own description follows. ApplyAsync sends a choice whose id names a right to
 * the access store, and any other setting to the first group that owns its id. A change in any
 * group is re-raised as this section's Changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Prisarix.AgentChat.Products;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiChat.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

using static Guard.ThrowIf;

namespace Prisarix.CAE.AiChat
{
    /// <summary>Раздел настроек чата: права ИИ в проекте и группы настроек.</summary>
    [Component]
    public sealed class AiSettingsSection : IAiSettingsSection
    {
        private readonly IAiAccessStore _access;
        private readonly IAiProduct _product;
        private readonly IApplicationInformation _application;
        private readonly ImmutableArray<IAiSettingsGroup> _groups;

        public AiSettingsSection(IAiAccessStore access, IAiProduct product, IApplicationInformation application,
                                 IReadOnlyList<IAiSettingsGroup> groups)
        {
            Argument.IsNull(access, nameof(access));
            Argument.IsNull(product, nameof(product));
            Argument.IsNull(application, nameof(application));
            Argument.IsNull(groups, nameof(groups));

            _access = access;
            _product = product;
            _application = application;
            // The groups keep their injected order. That order sets their place in Describe and
            // decides which group owns an id when ApplyAsync looks one up.
            _groups = groups.ToImmutableArray();
            foreach (var group in _groups)
                group.Changed += (_, _) => Changed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler? Changed;

        public SettingsSection Describe()
        {
            var access = _access.Current;
            // The capacity equals the number of rights, which MoveToImmutable below needs: it
            // throws if the count differs.
            var rights = ImmutableArray.CreateBuilder<ProductSetting>(Rights.Length);
            foreach (var kind in Rights)
                rights.Add(new ChoiceSetting(kind.Kind.Id, kind.Title.GetLocalizedString(),
                                             _product.HintOf(kind.Kind), Choices(), IdOf(kind.Kind.ModeIn(access))));
            // The extra slot is for the rights group, which is added before the injected groups.
            var groups = ImmutableArray.CreateBuilder<SettingsGroup>(_groups.Length + 1);
            groups.Add(new SettingsGroup(AiChatLocalizationDictionary.ПраваМоделиВПроекте.GetLocalizedString(),
                                           rights.MoveToImmutable()));
            foreach (var group in _groups) groups.Add(group.Describe());
            return new SettingsSection(_application.ApplicationName, groups.MoveToImmutable());
        }

        /// <summary>Применяет настройку: право сохраняется в хранилище допуска, прочие настройки передаются
        /// группе, которой они принадлежат. Возвращает текст ошибки или null.</summary>
        public async Task<string?> ApplyAsync(ProductSetting setting)
        {
            Argument.IsNull(setting, nameof(setting));
            // Only a ChoiceSetting whose id matches a right is saved as access. A choice with
            // another id, or any other setting type, goes on to the groups. For example, an id
            // equal to ToolKind.Edit.Id with value 'ask' saves the current access with Edit set to
            // Ask.
            if (setting is ChoiceSetting choice && KindOf(setting.Id) is { } kind)
                return Save(kind.With(_access.Current, ModeOf(choice)));
            // When several groups claim an id, the first one wins. When none owns it, the method
            // throws instead of returning an error text.
            var group = _groups.FirstOrDefault(group => group.Owns(setting.Id)) ??
                        throw new ArgumentException($"The section has no setting '{setting.Id}' of this kind",
                                                    nameof(setting));
            return await group.ApplyAsync(setting);
        }

        private string? Save(AiAccess access)
        {
            try
            {
                _access.Save(access);
                return null;
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                return string.Format(CultureInfo.CurrentCulture,
                                     AiChatLocalizationDictionary.ПраваНеСохранились_0.GetLocalizedString(),
                                     exception.Message);
            }
        }

        private static ToolKind? KindOf(string id)
        {
            foreach (var right in Rights)
            {
                var kind = right.Kind;
                if (kind.Id == id) return kind;
            }
            return null;
        }

        /// <summary>
        /// Maps a choice value back to its mode through Modes, so 'deny' gives AccessMode.Deny. A
        /// value that is not in Modes throws.
        /// </summary>
        private static AccessMode ModeOf(ChoiceSetting choice)
        {
            foreach (var entry in Modes)
            {
                var mode = entry.Mode;
                if (entry.Id == choice.Value) return mode;
            }
            throw new ArgumentException(
                $"The setting '{choice.Id}' has no choice '{choice.Value}'", nameof(choice));
        }

        /// <summary>
        /// The reverse of ModeOf: AccessMode.Ask gives 'ask'. A mode without an entry throws.
        /// </summary>
        private static string IdOf(AccessMode mode)
        {
            foreach (var entry in Modes)
            {
                var id = entry.Id;
                if (entry.Mode == mode) return id;
            }
            throw new ArgumentOutOfRangeException(nameof(mode), mode, "The mode has no choice");
        }

        /// <summary>
        /// Each right gets the same three choices, in the order of Modes.
        /// </summary>
        private static ImmutableArray<SettingChoice> Choices()
        {
            var choices = ImmutableArray.CreateBuilder<SettingChoice>(Modes.Length);
            foreach (var mode in Modes)
                choices.Add(new SettingChoice(mode.Id, mode.Title.GetLocalizedString()));
            return choices.MoveToImmutable();
        }

        // Права, которые настраиваются в чате.
        private static readonly ImmutableArray<(ToolKind Kind, AiChatLocalizationDictionary Title)> Rights =
            ImmutableArray.Create(
                (ToolKind.Add, AiChatLocalizationDictionary.Добавлять),
                (ToolKind.Edit, AiChatLocalizationDictionary.Править),
                (ToolKind.Delete, AiChatLocalizationDictionary.Удалять));

        // Режимы права: имена вариантов настройки и их подписи.
        private static readonly ImmutableArray<(AccessMode Mode, string Id, AiChatLocalizationDictionary Title)> Modes =
            ImmutableArray.Create(
                (AccessMode.Allow, "allow", AiChatLocalizationDictionary.Можно),
                (AccessMode.Ask, "ask", AiChatLocalizationDictionary.Спрашивать),
                (AccessMode.Deny, "deny", AiChatLocalizationDictionary.Нельзя));
    }
}
