/*
 * A CAD command, allowed outside a project, that saves data version names to the XML path from the
 * global variables service. It uses the same path property as LoadDoNamesXml, so a save and a
 * later load target the same file.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Сохранение версий данных.
/// </summary>
[CadCommand]
[InvokeOutsideProject]
public sealed class SaveDoNamesXml : ICadCommand
{
    private readonly IGlobVarsService _acadServicesGlobVars;
    private readonly IDataFieldVersionService _dataFieldVersionService;

    public SaveDoNamesXml(IDataFieldVersionService dataFieldVersionService, IGlobVarsService acadServicesGlobVars)
    {
        Guard.ThrowIf.Argument.IsNull(dataFieldVersionService);
        Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars);

        _dataFieldVersionService = dataFieldVersionService;
        _acadServicesGlobVars = acadServicesGlobVars;
    }

    public string Group => "CW_CAD_TOOLBAR_CMDS";

    public string Name => "CW_SAVE_DONAMES_XML_NET";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    /// <summary>
    /// The path is read on each run and not cached at construction.
    /// </summary>
    public void Invoke() => _dataFieldVersionService.SaveVersionNamesXml(_acadServicesGlobVars.VersionDoiXmlPath);
}
