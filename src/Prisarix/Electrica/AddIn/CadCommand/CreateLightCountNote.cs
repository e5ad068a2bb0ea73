/*
 * Modal CAD command registered as EL_ADD_LIGHT_COUNT_NOTE. It checks isModalSpaceOfCurrentDoc and
 * then asks the injected IElLtNoteService to create its notes.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class CreateLightCountNote : ICadCommand
{
	private readonly IAcadArxService _acadArxService;
	private readonly ICaeErrorMessages _caeErrorMessages;
	private readonly IElLtNoteService  _elLtNoteService;

	public CreateLightCountNote(
		IAcadArxService                acadArxService,
		ICaeErrorMessages              caeErrorMessages,
		IElLtNoteService elLtNoteService)
	{
		_acadArxService   = acadArxService;
		_caeErrorMessages = caeErrorMessages;
		_elLtNoteService  = elLtNoteService;
	}

	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "EL_ADD_LIGHT_COUNT_NOTE";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		// The space check must run first: when it fails, the error is reported and CreateNotes is
		// skipped entirely.
		if (!_acadArxService.isModalSpaceOfCurrentDoc())
		{
			_caeErrorMessages.NotModalSpaceError();
			return;
		}

		_elLtNoteService.CreateNotes();
	}
}
