/*
 * Context-menu command that shows the property grid for one object picked inside a selected
 * complex. Invoke takes the first selected object and shows the complex's sub view. It asks the
 * selection service for an object, opens it and passes it to the property grid service as a
 * one-item list.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Guard;

namespace Prisarix.CAE.CadContextMenu.ElementProperties;

[CadCommand]
public sealed class ElementPropertiesCadCommand : IElementPropertiesCadCommand
{
	private readonly IAcadObjectOpenService _objectOpenService;
	private readonly ICadOpenService _openService;
	private readonly IPropertyGridService _propertyGridService;
	private readonly ICadSelectionService _selectionService;

	public ElementPropertiesCadCommand(ICadSelectionService selectionService, IPropertyGridService propertyGridService, IAcadObjectOpenService objectOpenService, ICadOpenService openService)
	{
		ThrowIf.Argument.IsNull(openService);
		ThrowIf.Argument.IsNull(selectionService);
		ThrowIf.Argument.IsNull(propertyGridService);
		ThrowIf.Argument.IsNull(objectOpenService);
		_selectionService = selectionService;
		_propertyGridService = propertyGridService;
		_objectOpenService = objectOpenService;
		_openService = openService;
	}

	#region Implementation of ICadCommand

	public string Group => "CONTEXT_MENU_COMMANDS";

	public string Name => "ELEMENT_PROPERTIES";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.NetToolware;

	public void Invoke()
	{
		var objects = _openService.GetSelectedAcadObjects();
		Guard.ThrowIf.Variable.IsNull(objects);
		// A non-complex or empty selection returns before the sub view is touched.
		if (objects.FirstOrDefault() is not IAcadComplex complex)
		{
			return;
		}

		// Hiding in finally pairs the sub view with ShowSubView on every exit, including a null
		// pick or a throwing grid call.
		try
		{
			complex.ShowSubView();
			GlobalId id = _selectionService.SelectObject();
			if (id.IsNull)
			{
				return;
			}

			IAcadObject openObject = _objectOpenService.OpenObject<IAcadObject>(id);
			// The grid service takes a list, so the single object is wrapped in one.
			List<IAcadObject> editableObjects = new() { openObject };
			_propertyGridService.ShowPropertyGrid(editableObjects);
		}
		finally
		{
			complex.HideSubView();
		}
	}
	#endregion
}
