/*
 * Studio command that is always enabled and opens the note configuration through the note service.
 */
using Prisarix.Acad.Ifaces;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core.UI.Commands;

namespace Prisarix.CAE.NoteSettings;

public sealed class NoteConfigCommand : StudioCommand
{
	private readonly INoteService _noteService;
	public NoteConfigCommand(IMessageBox messageBox, INoteService noteService) : base(messageBox)
	{
		Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));
		_noteService = noteService;
	}

	public override bool Enabled => true;

	public override void Do()
	{
		_noteService.ShowConfig();
	}
}
