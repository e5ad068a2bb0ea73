/*
 * Finds everything connected to one object through the net graph and can put it into the CAD
 * selection set. The interactive path prompts for an object, builds and loads a fresh net, and
 * expands the pick into its net. It keeps only ids on the current paper and selects their non-null
 * local object ids. Expansion runs the edge net builder with a select iterator and gathers nodes,
 * consumers and connectors from the joints it found. It then adds the complex-owner chains and
 * attribute notes into one list sorted by GlobalId. The public overload reuses a caller's net and
 * returns one list per input id.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Services;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;

namespace Prisarix.Acad.NetTools;

/// <summary>Выборка сети</summary>
[Component]
public sealed class AcadNetSelector : IAcadNetSelector
{
    private readonly IAcadEdgeNetBuilder _acadEdgeNetBuilder;
    private readonly IAcadArxService _acadArxService;
    private readonly IWoAttributeManager _woAttributeManager;
    private readonly ICwDatabaseInfo _cwDatabaseInfo;
    private readonly ICwCadSelectionManager _selectionManager;
    private readonly IScaledSelectionService _acadServicesScaledSelection;
    private readonly IWoHLGraphIterator _woHLGraphIterator;
    private readonly IAcadNetFactory _netFactory;

    public AcadNetSelector(IAcadEdgeNetBuilder acadEdgeNetBuilder, IAcadArxService acadArxService,
        IWoAttributeManager woAttributeManager, ICwDatabaseInfo cwDatabaseInfo, ICwCadSelectionManager selectionManager,
        IScaledSelectionService acadServicesScaledSelection, IWoHLGraphIterator woHLGraphIterator, IAcadNetFactory netFactory)
    {
        ThrowIf.Argument.IsNull(selectionManager, nameof(selectionManager));
        ThrowIf.Argument.IsNull(acadEdgeNetBuilder, nameof(acadEdgeNetBuilder));
        ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
        ThrowIf.Argument.IsNull(woAttributeManager, nameof(woAttributeManager));
        ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
        ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
        ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));
        ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        _acadEdgeNetBuilder = acadEdgeNetBuilder;
        _acadArxService = acadArxService;
        _woAttributeManager = woAttributeManager;
        _cwDatabaseInfo = cwDatabaseInfo;
        _selectionManager = selectionManager;
        _acadServicesScaledSelection = acadServicesScaledSelection;
        _woHLGraphIterator = woHLGraphIterator;
        _netFactory = netFactory;
    }

    /// <summary>
    /// Метод выборки сети по указанному объекту пользователем
    /// </summary>
    public void SelectNetOnScreenByUser()
    {
        var listObject = SelectNet();
        List<GlobalId> listPaperObjects = GetCurrentPaperObjects(listObject);
        // Ids with no local object id are dropped before the selection set is replaced.
        var objIdsToSelect = listPaperObjects.Select(id => _acadArxService.getObjectIdByGlobalId(id)).Where(locId => !locId.IsNull).ToArray();
        _selectionManager.SetObjectsSs(objIdsToSelect.ToArray());
    }

    private List<GlobalId> GetCurrentPaperObjects(IList<GlobalId> woList)
    {
        int paperId = _cwDatabaseInfo.GetPaperId();
        // Objects on other papers stay out of the on-screen selection.
        return woList.Where(id => id.paperId == paperId).ToList();
    }

    /// <summary>
    /// Выборка сети
    /// </summary>
    /// <returns>Список номеров объектов сети</returns>
    private IList<GlobalId> SelectNet()
    {
        // The prompt is preceded by a newline. A null pick gives an empty list, which flows
        // through to an empty selection.
        GlobalId nodeId = _acadServicesScaledSelection.SelectWo("\n" + LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(
            CadToolwareLocalizationDictionary.УкажитеОбъектСети));
        if (nodeId.IsNull)
        {
            return new List<GlobalId>();
        }
        return SelectNet(nodeId, true);
    }

    /// <summary>
    /// Выборка сети по объекту 
    /// </summary>
    /// <param name="id">Объект</param>
    /// <param name="isSelectionSet">заполнен набор выборки</param>
    /// <returns>Список объектов сети</returns>
    private IList<GlobalId> SelectNet(GlobalId id, bool isSelectionSet)
    {
        // Each interactive selection creates and loads a new net instead of reusing one.
        IAcadNet net = _netFactory.NewNet();
        net.Load(true, null);
        return SelectNetByObject(id, isSelectionSet, net);
    }

    public List<IList<GlobalId>> SelectNet(IAcadNet workNet, List<GlobalId> inputIds, bool isSelectionSet)
    {
        return SelectNetPrivate(workNet, inputIds, isSelectionSet);
    }


    private List<IList<GlobalId>> SelectNetPrivate(IAcadNet workNet, List<GlobalId> inputIds, bool isSelectionSet)
    {
        // The result keeps the input order, one list per id, and every expansion shares workNet.
        return inputIds.Select(id => SelectNetByObject(id, isSelectionSet, workNet)).ToList();
    }

    private IList<GlobalId> SelectNetByObject(GlobalId id, bool isSelectionSet, IAcadNet net)
    {
        var listObject = new List<IAcadObject>();
        IAcadObject? acadObj = net.OpenObject(id);
        if (acadObj is null)
        {
            // An id that does not open in the net gives an empty list.
            return new List<GlobalId>();
        }

        listObject.Add(acadObj);
        var selectIterator = new AcadNetSelectIterator(null, _woHLGraphIterator);
        _acadEdgeNetBuilder.ProcessNet(selectIterator, listObject.ToArray());
        List<IJointObject> netJoints = selectIterator.NetJoints;
        // With no joints, only the object itself is returned, without the complex-owner filter
        // even when isSelectionSet is true.
        if (netJoints.Count == 0)
        {
            return new List<GlobalId>
            {
                acadObj.AcId
            };
        }

        // The order matters: complex owners are added for joint nodes, then notes for all of
        // these, complexes included.
        SortedList<GlobalId, AcadNode> woList = GetWoList(netJoints);
        AppendComplexOwners(woList);
        AppendObjectAttributes(woList, net);

        if (isSelectionSet)
        {
            // Both branches return keys ordered by GlobalId.
            return GetForSelectionSet(woList).Keys;
        }

        return woList.Keys;
    }

    private SortedList<GlobalId, IAcadNode> GetForSelectionSet(SortedList<GlobalId, AcadNode> woList)
    {
        var retVal = new SortedList<GlobalId, IAcadNode>();
        foreach (AcadNode wo in woList.Values)
        {
            // Only outermost nodes remain. Trace T in complex C1 in complex C2 gives the list {T,
            // C1, C2}, and only C2 has no owner, so the selection set is {C2}.
            if (wo is not null && wo.ComplexOwner is null)
            {
                retVal.Add(wo.AcId, wo);
            }
        }

        return retVal;
    }

    private SortedList<GlobalId, AcadNode> GetWoList(List<IJointObject> joints)
    {
        var woList = new SortedList<GlobalId, AcadNode>();
        foreach (IJointObject jnt in joints)
        {
            // Each joint contributes three sources: its AcadNode members, the consumers of its
            // vertical-struct consumers, and the connectors of its edges.
            foreach (AcadNode item in jnt.Nodes.OfType<AcadNode>())
            {
                AddToList(item, woList);
            }

            foreach (AcadNode consumer in jnt.Nodes.OfType<IVerticalStructConsumer>().Select(x => x.Consumer).OfType<AcadNode>())
            {
                AddToList(consumer, woList);
            }
            foreach (var edge in jnt.Edges)
            {
                if (edge?.Connector is AcadNode connector)
                    AddToList(connector, woList);
            }
        }

        return woList;
    }

    private static void AddToList(AcadNode wo, IDictionary<GlobalId, AcadNode> woList)
    {
        // Nodes with a null id are skipped; TryAdd keeps the first node met for a duplicate id.
        if (wo.AcId.IsNull)
        {
            return;
        }

        woList.TryAdd(wo.AcId, wo);
    }

    /// <summary>
    /// Пополнение списка выборки вложенными объектами
    /// </summary>
    /// <param name="woList"></param>
    private void AppendComplexOwners(SortedList<GlobalId, AcadNode> woList)
    {
        // Owners are gathered in a separate list because adding to woList while enumerating its
        // Values would throw InvalidOperationException.
        var localList = new SortedList<GlobalId, AcadNode>();
        foreach (AcadNode wo in woList.Values)
        {
            List<AcadComplex> list = new();
            GetComplexList(wo, list);
            foreach (AcadComplex item in list)
            {
                if (!item.AcId.IsNull)
                {
                    localList.TryAdd(item.AcId, item);
                }
            }
        }

        foreach (AcadNode obj in localList.Values)
        {
            woList.TryAdd(obj.AcId, obj);
        }
    }

    /// <summary>
    /// Walks the owner chain upward, adding each AcadComplex, and stops at the first owner that is
    /// not an AcadComplex.
    /// </summary>
    private void GetComplexList(IComplexOwnerProvider wo, ICollection<AcadComplex> woComplexes)
    {
        if (wo.ComplexOwner is not AcadComplex complex)
        {
            return;
        }

        woComplexes.Add(complex);
        GetComplexList(complex, woComplexes);
    }


    private void AppendObjectAttributes(SortedList<GlobalId, AcadNode> woList, IAcadNet net)
    {
        var woIdList = new List<GlobalId>();
        GlobalId[] idList = default!;
        foreach (AcadNode wo in woList.Values)
        {
            _woAttributeManager.GetObjectNotes(wo.AcId, out idList);
            // idList is overwritten by each call, so it is appended at once. woIdList can hold the
            // same note id more than once.
            woIdList.AddRange(idList);
        }

        foreach (GlobalId id in woIdList)
        {
            // Also covers repeated note ids, since an id added earlier is now a key; without this
            // check, SortedList.Add would throw on the duplicate.
            if (woList.ContainsKey(id))
                continue;

            // Notes that do not open as AcadNode are left out. Notes of the added notes are not
            // fetched.
            if (net.OpenObject(id) is AcadNode node)
            {
                woList.Add(id, node);
            }
        }
    }
}
