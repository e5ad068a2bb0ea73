/*
 * Adds an attribute note to one drawing node. It creates an attribute wrapper, shows the wrapper's
 * property page and lets the user draw it. It then sets the note's Z from the node, links the note
 * to the node and applies the note layer. A cancelled draw ends the method before any link or
 * layer change, and a node without a database id is ignored.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.CadContextMenu.ShowPropertyPage;
using Prisarix.CAE.Module;

namespace Prisarix.CAE.CadContextMenu.Attribute;

public sealed class AttributeCommandAction
{
    private readonly INoteLayerService _noteLayerService;
    private readonly IPropertyGridService _propertyGridService;
    private readonly IAcadObjectOpenService _acadObjectOpenService;
    private readonly IWoAttributeManager _woAttributeManager;

    public AttributeCommandAction(INoteLayerService noteLayerService,
        IPropertyGridService propertyGridService,
        IAcadObjectOpenService acadObjectOpenService,
        IWoAttributeManager woAttributeManager)
    {
        Guard.ThrowIf.Argument.IsNull(noteLayerService);
        Guard.ThrowIf.Argument.IsNull(propertyGridService);
        Guard.ThrowIf.Argument.IsNull(acadObjectOpenService);
        Guard.ThrowIf.Argument.IsNull(woAttributeManager);

        _noteLayerService = noteLayerService;
        _propertyGridService = propertyGridService;
        _acadObjectOpenService = acadObjectOpenService;
        _woAttributeManager = woAttributeManager;
    }

    public void Invoke(IAcadNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        if (node.AcId.IsNull)
            return;

        GlobalId objectId = node.AcId;
        GlobalId attributeId = _woAttributeManager.CreateAttributeWrapper(0.5, false, true);

        // The property page is shown before drawing, on the freshly created wrapper.
        ShowPropertyPage(attributeId);

        ErrCode errorCode = _woAttributeManager.DrawAttribute(attributeId);
        // Only E_CANCEL stops here; any other error code continues to the Z, link and layer steps.
        if (errorCode == ErrCode.E_CANCEL)
            return;

        _woAttributeManager.SetNoteZ(objectId, attributeId);

        _woAttributeManager.MakeAttributeAndElementLink(node.WiseObjectType, attributeId, objectId);

        IAcadObject attribute = _acadObjectOpenService.OpenObject<IAcadObject>(attributeId);
        // The default layer rule is set before the note layer, and both use the attribute's own
        // net, reopened by id.
        _noteLayerService.SetDefaultLayerRule(attribute.Net, attributeId);
        _noteLayerService.SetNoteLayer(attribute.Net, attributeId);
    }

    private void ShowPropertyPage(GlobalId objId)
    {
        // ShowPropertyPageCommandAction takes a read-only list, so the single object is wrapped in
        // one.
        var acadObject = _acadObjectOpenService.OpenObject<IAcadObject>(objId);

        var propPageCa = new ShowPropertyPageCommandAction(_propertyGridService);
        propPageCa.Invoke(new List<IAcadObject>{acadObject}.AsReadOnly());
    }
}
