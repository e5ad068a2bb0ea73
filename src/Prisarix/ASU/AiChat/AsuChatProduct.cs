/*
 * Presents the ASU application to the chat as a product, exposing the tool set, the current
 * project and the settings section. It turns application events into the product's change events.
 * The project starts from the application's current one and is replaced when a project is created,
 * opened or closing; ProjectChanged fires only when the project key differs. Tool and settings
 * changes are forwarded as ToolsChanged and SettingsChanged, and settings calls pass straight to
 * the section.
 */
using System.Threading.Tasks;
using Prisarix.AgentChat.Products;
using Prisarix.ASU.AiChat.Localization;
using Prisarix.CAE;
using Prisarix.Studio.Core.Events;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AiChat;

/// <summary>
/// Приложение ASU, подключённое к чату.
/// </summary>
[Component]
public sealed class AsuChatProduct
    : IChatProduct, IProductToolsChanged, IProductSettings
{
    private readonly IAiSettingsSection _settings;

    public AsuChatProduct
    (
        ICaeApplication caeApplication,
        IProjectEvents projectEvents,
        IAsuChatTools tools,
        IAiSettingsSection settings
    )
    {
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        Guard.ThrowIf.Argument.IsNull(projectEvents);
        Guard.ThrowIf.Argument.IsNull(tools);
        Guard.ThrowIf.Argument.IsNull(settings);
        _settings = settings;
        Tools = tools;
        Project = Of(caeApplication.CurProject);
        projectEvents.ProjectCreated += Take;
        projectEvents.ProjectOpened += Take;
        // Closing passes null, so Project becomes null and listeners hear of it if a project was
        // open.
        projectEvents.ProjectClosing += _ => Take(null);

        // Смена набора инструментов и смена настроек передаются чату.
        tools.ToolsChanged += (_, _) => ToolsChanged?.Invoke(this, System.EventArgs.Empty);
        settings.Changed += (_, _) => SettingsChanged?.Invoke(this, System.EventArgs.Empty);
    }

    public string Id => "asu";

    public string Title => AsuAiChatLocalizationDictionary.ЧатСИИ.GetLocalizedString();

    public ChatProject? Project { get; private set; }

    public IProductTools Tools { get; }

    public event System.EventHandler? ProjectChanged;

    public event System.EventHandler? ToolsChanged;

    public event System.EventHandler SettingsChanged;

    public SettingsSection DescribeSettings()
    {
        return _settings.Describe();
    }

    public Task<string?> ApplySettingAsync(ProductSetting setting, System.Threading.CancellationToken t)
    {
        Guard.ThrowIf.Argument.IsNull(setting);
        return _settings.ApplyAsync(setting);
    }

    /// <summary>
    /// Запоминает текущий проект и сообщает чату, если проект сменился.
    /// </summary>
    /// <param name="project"></param>
    private void Take(IProject? project)
    {
        ChatProject? previous = Project;
        Project = Of(project);
        // Compares keys, not instances: Of always builds a new ChatProject, so a new object with
        // an equal Key raises no event, and null to null stays silent.
        if (Project?.Key != previous?.Key)
        {
            ProjectChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }

    private static ChatProject? Of(IProject? project)
    {
        // A null project maps to null; otherwise its path and name go into a new ChatProject.
        return project is null ? null : new ChatProject(project.Path, project.Name);
    }
}
