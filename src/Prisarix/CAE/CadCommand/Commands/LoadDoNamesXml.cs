/*
 * A CAD command, allowed outside a project, that loads data version names from an XML file. The
 * path to that file comes from the global variables service, and both services are required to be
 * non-null.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Загрузка версий данных.
/// </summary>
[CadCommand]
[InvokeOutsideProject]
public sealed class LoadDoNamesXml : ICadCommand
{
    private readonly IGlobVarsService _acadServicesGlobVars;
    private readonly IDataFieldVersionService _dataFieldVersionService;

    public LoadDoNamesXml(IDataFieldVersionService dataFieldVersionService, IGlobVarsService acadServicesGlobVars)
    {
        Guard.ThrowIf.Argument.IsNull(dataFieldVersionService);
        Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars);

        _dataFieldVersionService = dataFieldVersionService;
        _acadServicesGlobVars = acadServicesGlobVars;
    }

    public string Group => "CW_CAD_TOOLBAR_CMDS";

    public string Name => "CW_LOAD_DONAMES_XML_NET";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    /// <summary>
    /// The path is read at each invocation rather than in the constructor, so a changed
    /// VersionDoiXmlPath is picked up on the next run.
    /// </summary>
    public void Invoke() => _dataFieldVersionService.LoadVersionNamesXml(_acadServicesGlobVars.VersionDoiXmlPath);
}
