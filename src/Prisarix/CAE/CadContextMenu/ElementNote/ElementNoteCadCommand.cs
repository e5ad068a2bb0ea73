/*
 * Context-menu command that lets the user pick a node inside a selected complex and runs a note
 * action on it. Invoke takes the first selected object and shows the complex's sub view. It
 * prompts for a node through the scaled selection service, opens the picked id and passes the node
 * to a new NoteCommandAction. The sub view is hidden again however the method leaves the try
 * block, so each ShowSubView call is paired with a HideSubView call.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Platform.Localization;
using Guard;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.CadContextMenu.Note;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Module;

namespace Prisarix.CAE.CadContextMenu.ElementNote;

[CadCommand]
public sealed class ElementNoteCadCommand : IElementNoteCadCommand
{
	private readonly IAcadObjectOpenService _acadObjectOpenService;
	private readonly INoteLayerService _noteLayerService;
	private readonly IWoAttributeManager _woAttributeManager;
	private readonly ICadOpenService _openService;
	private readonly IPropertyGridService _propertyGridService;
	private readonly IScaledSelectionService _scaledSelectionService;

	public ElementNoteCadCommand(IAcadObjectOpenService acadObjectOpenService, ICadOpenService openService, INoteLayerService noteLayerService, IPropertyGridService propertyGridService,
	                             IScaledSelectionService scaledSelectionService, IWoAttributeManager woAttributeManager)
	{
		ThrowIf.Argument.IsNull(openService);
		ThrowIf.Argument.IsNull(woAttributeManager);
		ThrowIf.Argument.IsNull(acadObjectOpenService);
		ThrowIf.Argument.IsNull(noteLayerService);
		ThrowIf.Argument.IsNull(propertyGridService);
		ThrowIf.Argument.IsNull(scaledSelectionService);
		_acadObjectOpenService = acadObjectOpenService;
		_openService = openService;
		_noteLayerService = noteLayerService;
		_propertyGridService = propertyGridService;
		_scaledSelectionService = scaledSelectionService;
		_woAttributeManager = woAttributeManager;
	}

	#region Implementation of ICadCommand

	public string Group => "CONTEXT_MENU_COMMANDS";

	public string Name => "ELEMENT_NOTE";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.NetToolware;

	#endregion

	#region Implementation of ICadCommand
	public void Invoke()
	{
		// Only the first selected object counts; if it is missing or is not a complex, nothing is
		// shown and the finally block is never entered.
		if (_openService.GetSelectedAcadObjects().FirstOrDefault() is not IAcadComplex complex)
		{
			return;
		}

		try
		{
			complex.ShowSubView();
			// The leading newline starts the localized prompt on a fresh line.
			var prompt = "\n" + CadToolwareLocalizationDictionary.ВыделитеУзел.GetLocalizedString();
			GlobalId id = _scaledSelectionService.SelectWo(prompt);
			// A null id ends the command here, and the finally block still hides the sub view.
			if (id.IsNull)
			{
				return;
			}

			if (_acadObjectOpenService.OpenObject<IAcadObject>(id) is not IAcadNode acadNode)
			{
				return;
			}

			NoteCommandAction commandAction = new(_noteLayerService, _propertyGridService, _acadObjectOpenService, _woAttributeManager);
			commandAction.Invoke(acadNode);
		}
		finally
		{
			complex.HideSubView();
		}
	}
	#endregion
}
