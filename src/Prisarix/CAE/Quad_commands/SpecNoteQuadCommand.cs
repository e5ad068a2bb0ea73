/*
 * Context-menu command that creates a specification note for the first selected CAD object. The
 * object is passed on as `dynamic`, so which `MakeNote` overload runs depends on its actual type.
 * A plain object goes straight to the note service by its id. A complex goes through an
 * `ElementSpecNoteCommandAction` built from both injected services.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE.CadContextMenu.ElementSpecNote;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Quad_commands;

/// <summary>
/// Выноска спецификации
/// </summary>
[CommonPrisarixCommandsQuadGroup]
public sealed class SpecNoteQuadCommand : IQuadMenuCommand, INameable
{
	private readonly INoteService _noteService;

	private readonly IScaledSelectionService _scaledSelectionService;

	public SpecNoteQuadCommand ([NotNull] INoteService noteService
							  , [NotNull] IScaledSelectionService scaledSelectionService)
	{
		_noteService = noteService;
		_scaledSelectionService = scaledSelectionService;
	}

	/// <summary>
	/// The command is offered whenever at least one object is selected, even though only the first
	/// one is used.
	/// </summary>
	public bool Support (ReadOnlyCollection<IAcadObject> objects)
		=> objects.Any();

	public void Invoke (ReadOnlyCollection<IAcadObject> objects)
	{
		// Declaring this as `dynamic` makes overload resolution happen at run time from the
		// object's real type instead of the declared `IAcadObject`.
		dynamic? obj = objects.FirstOrDefault();
		if (obj == null) return;
		MakeNote(obj);
	}

	private void MakeNote (IAcadObject acadObject)
	{
		_noteService.OnSpecNote([acadObject.AcId]);
	}

	private void MakeNote (IAcadComplex complex)
	{
		var action = new ElementSpecNoteCommandAction(
			_scaledSelectionService
		  , _noteService
		);

		action.Invoke(complex);
	}

	/// <summary>
	/// Reporting false tells the menu this command acts on a single object.
	/// </summary>
	public bool SupportMultipleObjects => false;

	public string Name => "CW_QUAD_SPEC_NOTE";

	public string Label => CaeProjectLocalizationDictionary.Спец_Выноска.GetLocalizedString();
}
