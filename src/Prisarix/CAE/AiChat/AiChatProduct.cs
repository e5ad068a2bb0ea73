/*
 * Gives the chat the open CAE project, the tool set and the settings section, and turns host
 * events into the chat's change events. The project is read from the application at construction.
 * It is then replaced on each create, open or close notification, and ProjectChanged fires only
 * when the project key differs. Tool and settings changes are re-raised as ToolsChanged and
 * SettingsChanged, with this object as the sender. Describing and applying settings are delegated
 * to the injected section.
 */
using Prisarix.AgentChat.Products;
using Prisarix.CAE.AiBridge;
using Prisarix.CAE.Project;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Core.Events;
using Prisarix.Utils;

using System;
using System.Threading;
using System.Threading.Tasks;
using Localization = Prisarix.CAE.AiChat.Localization;

using static Guard.ThrowIf;

namespace Prisarix.CAE.AiChat
{
    /// <summary>Продукт чата с ИИ: открытый проект, инструменты и настройки для чата.</summary>
    [Component]
    public sealed class AiChatProduct : IChatProduct, IProductToolsChanged, IProductSettings
    {
        private readonly IAiSettingsSection _settings;

        public AiChatProduct(ICaeApplication caeApplication, IProjectEvents projectEvents,
                             IAiChatTools tools, IAiSettingsSection settings, IBridgeProduct product)
        {
            Argument.IsNull(caeApplication, nameof(caeApplication));
            Argument.IsNull(projectEvents, nameof(projectEvents));
            Argument.IsNull(tools, nameof(tools));
            Argument.IsNull(settings, nameof(settings));
            Argument.IsNull(product, nameof(product));

            _settings = settings;
            // The id is the bridge product name lowered with the invariant culture, so a name
            // 'Pipe' gives 'pipe'.
            Id = product.Product.Name.ToLowerInvariant();
            Tools = tools;
            Project = Of(caeApplication.CurProject);

            projectEvents.ProjectCreated += Take;
            projectEvents.ProjectOpened += Take;
            // Closing passes null, which Of maps to no project.
            projectEvents.ProjectClosing += _ => Take(null);
            tools.ToolsChanged += (_, _) => ToolsChanged?.Invoke(this, EventArgs.Empty);
            settings.Changed += (_, _) => SettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public string Id { get; }

        public string Title => Localization.AiChatLocalizationDictionary.ЧатСИИ.GetLocalizedString();

        public ChatProject? Project { get; private set; }
        public IProductTools Tools { get; }

        public event EventHandler? ProjectChanged;
        public event EventHandler? ToolsChanged;
        public event EventHandler? SettingsChanged;

        public SettingsSection DescribeSettings() => _settings.Describe();

        public Task<string?> ApplySettingAsync(ProductSetting setting, CancellationToken ct)
        {
            Argument.IsNull(setting, nameof(setting));
            // The section's task is returned as is, and it yields null on success or an error
            // text.
            return _settings.ApplyAsync(setting);
        }

        /// <summary>Запоминает открытый проект и сообщает, если проект сменился.</summary>
        private void Take(global::Prisarix.Studio.Solution.IProject? project)
        {
            var before = Project;
            Project = Of(project);
            // Null-propagating keys make two absent projects equal, so closing with no project
            // open raises nothing. Taking a project whose Key equals the previous one also raises
            // nothing.
            if (Project?.Key != before?.Key) ProjectChanged?.Invoke(this, EventArgs.Empty);
        }

        private static ChatProject? Of(global::Prisarix.Studio.Solution.IProject? project) =>
            project is null ? null : new ChatProject(project.Path, project.Name);
    }
}
