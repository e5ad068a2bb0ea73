using Prisarix.ASU.AiBridge;
using Prisarix.ASU.AiChat.Localization;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiChat;
using Prisarix.CAE.AiTools;
using Prisarix.Utils;
using AsuAssistantContext = Prisarix.ASU.Assistant.AssistantContext;
using AsuBridge = Prisarix.ASU.Bridge.Contract.Tools.AsuBridge;

namespace Prisarix.ASU.AiChat;

/// <summary>
/// Product of the ASU (the АРМ «Администратор системы учёта»).
/// </summary>
[Component]
public sealed class AsuAiProduct : AiProduct<AsuAiChatLocalizationDictionary>
{
    /// <summary>
    /// Hints for what the model adds, edits and removes, built once and shared by every instance.
    /// </summary>
    private static readonly ToolHints<AsuAiChatLocalizationDictionary> Hints = new(
        AsuAiChatLocalizationDictionary.ЧтоМодельДобавляет,
        AsuAiChatLocalizationDictionary.ЧтоМодельПравит,
        AsuAiChatLocalizationDictionary.ЧтоМодельУдаляет
    );

    /// <param name="tools">The ASU AI tools.</param>
    /// <param name="project">The bridge project of the ASU.</param>
    /// <param name="common">The host-provided standard tools.</param>
    public AsuAiProduct(
        IBridgeTools tools,
        IBridgeProject<AsuAssistantContext> project,
        ICommonTools common
    )
        : base(
            AsuBridge.Product,
            Described(tools.Tools.Over(project, new ToolLabels()))
                .With(common.Toolset),
            Hints
        )
    {
        // The base call above already uses tools, project and common, so a null there fails before
        // these checks run.
        Guard.ThrowIf.Argument.IsNull(tools, nameof(tools));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(common, nameof(common));
    }

    /// <summary>Pairs the toolbox with its loaded snapshot.</summary>
    private static AiToolset Described(BridgeToolbox tools) =>
        new(tools, SnapshotToolset.Load(tools));
}
