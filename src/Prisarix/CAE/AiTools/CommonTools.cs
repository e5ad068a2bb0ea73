using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiChat;
using Prisarix.CAE.AiTools.Checks;
using Prisarix.CAE.AiTools.Contract;
using Prisarix.CAE.AiTools.Localization;
using Prisarix.CAE.AiTools.Tools;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.CAE.AiTools;

/// <summary>Everything this product offers an assistant in evviVel window</summary>
[Component]
public sealed class CommonTools :
    ICommonTools
{
    /// <summary>Wording the handlers of the chat window show as the assistant narrates each tool</summary>
    public ToolHints<AiToolsLocalizationDictionary> Hints { get; } = new(
        Adds: AiToolsLocalizationDictionary.ЧтоМодельДобавляет,
        Edits: AiToolsLocalizationDictionary.ЧтоМодельПравит,
        Removes: AiToolsLocalizationDictionary.ЧтоМодельУдаляет);

    /// <summary>Version of the contract of the tools</summary>
    public const int Contract = 1;

    /// <summary>Builds the tools over the open project</summary>
    /// <param name="checks">All the checks of a project</param>
    /// <param name="project">Open project of evviVel</param>
    public CommonTools(
        IProjectChecks checks,
        IBridgeProject<ProjectContext> project)
    {
        // Both are checked before building, so a null fails at construction and not on a later
        // tool call.
        checks.ThrowIfNull();
        project.ThrowIfNull();
        // Each name given to Add must match a name in CommonToolDescriptions.Tools, so that a call
        // the assistant makes reaches its handler and shows the right label.
        Toolset = new AiToolset(
            new BridgeToolSet<ProjectContext>()
                .Add<ProjectView>("get_project", GetProjectTool.Run)
                .Add<RunChecksView>("run_checks", _ => checks.Run())
                .Add<ListTablesArgs, ListTablesView>("list_tables", ListTablesTool.Run)
                .Add<FindCatalogArgs, FindCatalogView>("find_catalog", FindCatalogTool.Run)
                .Add<DescribeArgs, object>("describe", DescribeTool.Run)
                .Add<CreateRecordArgs, RecordView>("create_record", CreateRecordTool.Run)
                .Add<EditRecordArgs, RecordView>("edit_record", EditRecordTool.Run)
                .Over(project, CommonToolDescriptions.Labels),
            CommonToolDescriptions.Toolset());
    }

    /// <summary>Toolset of the window: its tools and what the product tells the assistant of itself</summary>
    public AiToolset Toolset { get; }
}
