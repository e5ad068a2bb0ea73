/*
 * Runs the attribute context-menu command on one node. Invoke gets an object id from the selection
 * service and opens it through a fresh net from the net factory. It then hands the node to a new
 * AttributeCommandAction, built from the four services this class holds. The selection service and
 * the net factory are used only to find the node; the other four services pass through to the
 * action unchanged.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Guard;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.CadContextMenu.Note;
using Prisarix.CAE.Module;

namespace Prisarix.CAE.CadContextMenu.Attribute;

[CadCommand]
public sealed class AttributeCadCommand : IAttributeCadCommand
{
	private readonly IAcadObjectOpenService _acadObjectOpenService;
	private readonly IWoAttributeManager _woAttributeManager;
	private readonly INoteLayerService _noteLayerService;
	private readonly IPropertyGridService _propertyGridService;
	private readonly IAcadNetFactory _netFactory;
	private readonly ICadSelectionService _selectionService;

	/// <summary>
	/// Each dependency is checked before any field is set, so a null argument throws before a
	/// half-built command can exist.
	/// </summary>
	public AttributeCadCommand(INoteLayerService noteLayerService, IPropertyGridService propertyGridService, IWoAttributeManager woAttributeManager, IAcadObjectOpenService acadObjectOpenService,
	                           IAcadNetFactory netFactory, ICadSelectionService selectionService)
	{
		ThrowIf.Argument.IsNull(noteLayerService);
		ThrowIf.Argument.IsNull(propertyGridService);
		ThrowIf.Argument.IsNull(woAttributeManager);
		ThrowIf.Argument.IsNull(acadObjectOpenService);
		ThrowIf.Argument.IsNull(netFactory);
		ThrowIf.Argument.IsNull(selectionService);
		_noteLayerService = noteLayerService;
		_propertyGridService = propertyGridService;
		_woAttributeManager = woAttributeManager;
		_acadObjectOpenService = acadObjectOpenService;
		_netFactory = netFactory;
		_selectionService = selectionService;
	}

	#region Implementation of ICadCommand

	public string Group => "CONTEXT_MENU_COMMANDS";

	public string Name => "CW_ATTRIBUTE";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.NetToolware;

	public void Invoke()
	{
		var id = _selectionService.GetSelectedOrSelectObject();
		// A null result also fails the pattern, so an unresolved id or any object that is not a
		// node ends the command quietly.
		if (_netFactory.NewNet().OpenObject(id) is not IAcadNode node)
		{
			return;
		}

		AttributeCommandAction commandAction = new(_noteLayerService, _propertyGridService, _acadObjectOpenService, _woAttributeManager);
		commandAction.Invoke(node);
	}
	#endregion
}
