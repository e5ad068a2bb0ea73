/*
 * A UI-type CAD command, available outside a project, that asks the data fields version validator
 * for its register data report, passing the fixed file name do_version.txt.
 */
using Cad.Impl.DataContainers;
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Отчет о версиях Doi.
/// </summary>
[CadCommand]
[InvokeOutsideProject]
public sealed class PrintDoNames : ICadCommand
{
    /// <summary>
    /// This is a bare file name with no directory, so where it ends up is left to the validator.
    /// </summary>
    private const string DoVersionTxt = "do_version.txt";
    private readonly IDataFieldsVersionValidator _dataFieldsValidator;

    public PrintDoNames(IDataFieldsVersionValidator dataFieldsValidator) => _dataFieldsValidator = dataFieldsValidator;

    public string Group => "CW_CAD_TOOLBAR_CMDS";

    public string Name => "CW_PRINT_DONAMES";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    public void Invoke() => _dataFieldsValidator.ValidateRegisterDataReport(DoVersionTxt);
}
