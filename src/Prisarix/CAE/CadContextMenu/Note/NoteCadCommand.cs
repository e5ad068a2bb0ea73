/*
 * Attaches a text note to a selected node. NoteCadCommand gets an id from the current selection or
 * by prompting, then opens it through a new net. It continues only if the object is an IAcadNode,
 * and then builds a NoteCommandAction with its services. The action creates an attribute wrapper
 * for the note, shows its property page and lets the user draw the note against the node. If
 * drawing succeeds, it links the note to the node and applies the net's default layer rule and
 * note layer to the note. The order matters: the note must exist before its page is shown or it is
 * drawn, and linking and layering happen only after a drawing that was not cancelled.
 */
using System;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.CadContextMenu.ShowPropertyPage;
using Prisarix.CAE.Module;

namespace Prisarix.CAE.CadContextMenu.Note
{
	[CadCommand]
	public sealed class NoteCadCommand : INoteCadCommand
	{
		public NoteCadCommand(INoteLayerService noteLayerService, IPropertyGridService propertyGridService,
								IAcadObjectOpenService acadObjectOpenService, IWoAttributeManager woAttributeManager,
								IAcadNetFactory netFactory, ICadSelectionService selectionService)
		{
			Guard.ThrowIf.Argument.IsNull(woAttributeManager, nameof(woAttributeManager));
			Guard.ThrowIf.Argument.IsNull(noteLayerService, nameof(noteLayerService));
			Guard.ThrowIf.Argument.IsNull(acadObjectOpenService, nameof(acadObjectOpenService));
			Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
			Guard.ThrowIf.Argument.IsNull(acadObjectOpenService, nameof(acadObjectOpenService));
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			Guard.ThrowIf.Argument.IsNull(selectionService, nameof(selectionService));

			_noteLayerService = noteLayerService;
			_propertyGridService = propertyGridService;
			_acadObjectOpenService = acadObjectOpenService;
			_woAttributeManager = woAttributeManager;
			_netFactory = netFactory;
			_selectionService = selectionService;
		}

		private readonly IPropertyGridService _propertyGridService;
		private readonly INoteLayerService _noteLayerService;
		private readonly IAcadObjectOpenService _acadObjectOpenService;
		private readonly IWoAttributeManager _woAttributeManager;
		private readonly IAcadNetFactory _netFactory;
		private readonly ICadSelectionService _selectionService;


		public string Group => "CONTEXT_MENU_COMMANDS";

		public string Name => "CW_NOTE";

		public CadCommandTypeEnum Type => CadCommandTypeEnum.CADCONTEXRAR;

		public void Invoke()
		{
			// The id comes either from the current selection or from an interactive pick. The type
			// check below handles ids that do not open as a node.
			GlobalId id = _selectionService.GetSelectedOrSelectObject();

			// Anything that does not open as an IAcadNode ends the command without a note. This
			// includes a null result from OpenObject, because the pattern fails for null.
			if( _netFactory.NewNet().OpenObject(id) is not IAcadNode acadObject )
			{
				return;
			}

			var action = new NoteCommandAction(_noteLayerService, _propertyGridService,
												_acadObjectOpenService, _woAttributeManager);
			action.Invoke(acadObject);
		}
	}

	public sealed class NoteCommandAction
	{
		public NoteCommandAction(INoteLayerService noteLayerService, IPropertyGridService propertyGridService,
									IAcadObjectOpenService acadObjectOpenService, IWoAttributeManager noteService)
		{
			Guard.ThrowIf.Argument.IsNull(noteLayerService, nameof(noteLayerService));
			Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
			Guard.ThrowIf.Argument.IsNull(acadObjectOpenService, nameof(acadObjectOpenService));
			Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));

			_noteLayerService = noteLayerService;
			_propertyGridService = propertyGridService;
			_acadObjectOpenService = acadObjectOpenService;
			_noteService = noteService;
		}

		/// <summary>
		/// Holds the IWoAttributeManager that was passed in as noteService. It creates, draws and
		/// links the text note.
		/// </summary>
		private readonly IWoAttributeManager _noteService;
		private readonly INoteLayerService _noteLayerService;
		private readonly IPropertyGridService _propertyGridService;
		private readonly IAcadObjectOpenService _acadObjectOpenService;

		public void Invoke(IAcadNode acadObject)
		{
			Guard.ThrowIf.Argument.IsNull(acadObject, nameof(acadObject));

			GlobalId acadObjectId = acadObject.AcId;
			// The note wrapper is created before anything is drawn, so the property page below
			// already has an object to show.
			GlobalId textNoteId = _noteService.CreateAttributeWrapper(0.5d, false, false);
			ShowPropertyPage(textNoteId);

			// The note is drawn relative to the node's id. Only CANCELED stops the flow here; any
			// other code continues to linking and layering.
			ErrCode errCode = _noteService.DrawTextNote(acadObjectId, textNoteId);

			// On cancel, the wrapper created above is left in place, and no link or layer is set
			// on it.
			if( errCode == ErrCode.CANCELED )
			{
				return;
			}

			_noteService.MakeTextNoteAndElemetLink(acadObject.WiseObjectType, acadObjectId, textNoteId);
			// The default layer rule is set before the note layer, and both take the node's net.
			_noteLayerService.SetDefaultLayerRule(acadObject.Net, textNoteId);
			_noteLayerService.SetNoteLayer(acadObject.Net, textNoteId);
		}

		/// <summary>
		/// Opens the note object and passes it to ShowPropertyPageCommandAction in a one-element
		/// collection, so the property grid shows only the new note.
		/// </summary>
		private void ShowPropertyPage(GlobalId objId)
		{
			IAcadObject acadObject = _acadObjectOpenService.OpenObject<IAcadObject>(objId);
			var action = new ShowPropertyPageCommandAction(_propertyGridService);

			var objects = new ReadOnlyCollection<IAcadObject>(new[] {acadObject});

			action.Invoke(objects);
		}
	}
}
