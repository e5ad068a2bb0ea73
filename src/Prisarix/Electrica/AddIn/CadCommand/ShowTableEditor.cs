/*
 * Modal CAD command registered as EL_SP that opens the table editor through the injected
 * ITableService, with no document or space checks before the call.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.SP130;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class ShowTableEditor : ICadCommand
{
	private readonly ITableService _tableService;

	public ShowTableEditor(ITableService tableService)
	{
		_tableService = tableService;
	}


	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_SP";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		_tableService.ShowTableEditor();
	}
}
