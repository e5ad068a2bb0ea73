/*
 * Supplies the settings file path and XML element names that the shared sorter base uses to store
 * and restore the order of command builders.
 */
using static Prisarix.OS;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Acad.CadContextMenu;

[Component]
public sealed class BuilderSorter : SorterBase<ICommandBuilder>, IBuilderSorter
{
    public BuilderSorter(IApplicationUserDataPath globVarsService)
    {
        Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
        string workAreaPath = globVarsService.UserDataPath;
        // The order file sits in a Settings folder under the application's user data path and is
        // created there on first sort if absent.
        FilePath = PathCombiner.Combine(workAreaPath, "Settings", "cwcadcontextmenuorder.xml");
    }

    protected override string RootXmlElementName => "Builders";

    protected override string XmlElementName => "Builder";

    protected override string FilePath { get; }
}
