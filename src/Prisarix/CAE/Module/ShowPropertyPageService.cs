/*
 * Opens the property page right after objects are placed. In Activate it subscribes to
 * ShowObjectCreated and expects the event argument to hold a list of created nodes. It uses the
 * first node's type, the factory's show-on-create switch and the symbol data bank to decide
 * whether to show anything. If so, it passes the nodes that are Acad objects to the property grid
 * service.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.ModuleBase;
using System.Collections.Generic;
using System.Linq;
using System;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

/// <summary>
/// Комонент для отображения УПП созданного объекта.
/// </summary>
[Component]
public sealed class ShowPropertyPageService:
    CwComponent, IShowPropertyPageService
{
    private readonly IObjectCreatorNotifier _objectCreatorNotifier;

    private readonly IPropertyGridService _propertyGridService;

    private readonly IWoObjectFactory _woObjectFactory;

    private readonly IUgoDataBankComponent _ugoDataBankComponent;

    /// <inheritdoc />
    public ShowPropertyPageService(
        [NotNull] IObjectCreatorNotifier objectCreatorNotifier,
        [NotNull] IPropertyGridService propertyGridService,
        [NotNull] IWoObjectFactory woObjectFactory,
        [NotNull] IUgoDataBankComponent ugoDataBankComponent)
    {
        _objectCreatorNotifier = objectCreatorNotifier;
        _propertyGridService = propertyGridService;
        _woObjectFactory = woObjectFactory;
        _ugoDataBankComponent = ugoDataBankComponent;
    }

    public override void Activate()
    {
        _objectCreatorNotifier.ShowObjectCreated += OnCreateDevice;
    }

    private void OnCreateDevice(object? sender, ObjectArg createArg)
    {
        // The handler returns silently if the argument is null or its payload is anything other
        // than a List<IAcadNode>.
        var nodeList = createArg?.ArgObject as List<IAcadNode>;
        if (nodeList == null)
            return;

        ShowPropPages(nodeList);
    }
    /// <summary>
    /// Метод для отображения УПП списка объектов, созданных в последнее размещение.
    /// </summary>
    /// <param name="nodes">Созданные акадовые объекты.</param>
    public void ShowPropPages(List<IAcadNode> nodes)
    {
        if (nodes == null || nodes.Count == 0)
            return;

        // Only the first node's type is checked, so a mixed placement follows the setting of its
        // first object.
        var typeName = nodes[0].GetType();

        if (!IsShowPropPageForObject(typeName))
            return;

        GlobalId[] ids = new GlobalId[nodes.Count];

        for (int i = 0; i < nodes.Count; i++)
        {
            ids[i] = nodes[i].AcId;
        }

        // Nodes that are not IAcadObject are dropped here, so the list passed on may be shorter
        // than nodes.
        var acadObjs = nodes.OfType<IAcadObject>().ToList();
        _propertyGridService.ShowPropertyGrid(acadObjs);
    }

    private bool IsShowPropPageForObject(Type? typeOfCreatingObject)
    {
        // The global factory switch is checked first; when it is off, the per-type data bank is
        // not consulted.
        if (!_woObjectFactory.IsShowPropPageOnCreate)
            return false;

        return _ugoDataBankComponent.GetUgoIsShowPropPage(typeOfCreatingObject);
    }
}
