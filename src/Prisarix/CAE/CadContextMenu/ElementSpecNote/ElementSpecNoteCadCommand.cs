/*
 * Runs the context-menu command that takes the first selected object, continues only if it is an
 * IAcadComplex, and hands it to ElementSpecNoteCommandAction. The action shows the complex's
 * sub-view and asks the user to pick an element through the scaled selection service. It then
 * passes the picked id to the note service as a one-element array. The sub-view is hidden again on
 * every path, including a cancelled pick and an exception. The command builds a fresh action on
 * each call and passes its own services into it.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Localization;
using Prisarix.Acad.ObjectService;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadContextMenu.ElementSpecNote
{
	[CadCommand]
	public sealed class ElementSpecNoteCadCommand : IElementSpecNoteCadCommand
	{
		public ElementSpecNoteCadCommand(IScaledSelectionService scaledSelectionService, INoteService noteService,
											ICadOpenService openService)
		{
			Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
			Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
			Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));

			_noteService = noteService;
			_openService = openService;
			_scaledSelectionService = scaledSelectionService;
		}

		private readonly INoteService _noteService;
		private readonly ICadOpenService _openService;
		private readonly IScaledSelectionService _scaledSelectionService;

		public string Group => "CONTEXT_MENU_COMMANDS";

		public string Name => "ELEMENT_SPEC_NOTE";

		public CadCommandTypeEnum Type => CadCommandTypeEnum.CADCONTEXRAR;

		public void Invoke()
		{
			var acadObjects = _openService.GetSelectedAcadObjects();
			// An empty selection, or a first object that is not a complex, ends the command
			// without a message. Any objects after the first are ignored.
			if(acadObjects.FirstOrDefault() is not IAcadComplex selectedComplex )
			{
				return;
			}
			
			var action = new ElementSpecNoteCommandAction(_scaledSelectionService, _noteService);
			action.Invoke(selectedComplex);
		}
	}

	public sealed class ElementSpecNoteCommandAction
	{
		public ElementSpecNoteCommandAction(IScaledSelectionService scaledSelectionService, 
											INoteService noteService)
		{
			Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
			Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));

			_noteService = noteService;
			_scaledSelectionService = scaledSelectionService;
		}

		private readonly INoteService _noteService;
		private readonly IScaledSelectionService _scaledSelectionService;

		public void Invoke(IAcadComplex complex)
		{
			Guard.ThrowIf.Argument.IsNull(complex, nameof(complex));

			// The try/finally pairs ShowSubView with HideSubView, so the complex does not stay in
			// its sub-view if selection or note creation throws.
			try
			{
				complex.ShowSubView();
				// The prompt starts with a newline, followed by the localized text.
				string text = $"\n{LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ЭлеметКартограммыИлиДиаграммы)}";
				var id = _scaledSelectionService.SelectWo(text);

				// A null id means nothing was picked, so no note is created. The finally block
				// still hides the sub-view.
				if( id.IsNull )
				{
					return;
				}

				_noteService.OnSpecNote(new[] {id}, null);
			}
			finally
			{
				complex.HideSubView();
			}
		}
	}
}
