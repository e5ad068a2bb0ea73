/*
 * Links electrical objects into a train by chaining cable outputs to cable slaves, shows and
 * highlights the resulting chains, and lets the user detach wires from them. Selection prompts
 * come from the scaled selection service. Each operation works on a freshly created net from the
 * factory, and changes are saved with SaveMeModifiedObjects. _lastTrainId remembers the last
 * object linked with an output, so a later call can continue the same train. The recursive helpers
 * walk slaves up toward the head or outputs down toward consumers.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.NetTools;

using static CaeProjectLocalizationDictionary;
using static MessageBoxButton;
using static MessageBoxImage;
using static  WireCommonLocalizationDictionary;
[Component]
public sealed class ElBuildTrainService : IElBuildTrainService
{
    private readonly ICaeObjectHighlightService _caeObjectHighlightService;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IScaledSelectionService _acadServicesScaledSelection;
    private readonly IAcadNetFactory _netFactory;
    private readonly IMessageBox _messageBox;
    /// <summary>
    /// Set for every object in a build that has a cable output, so after a build it holds the last
    /// such object. It is read back through GetLastOut.
    /// </summary>
    private GlobalId? _lastTrainId;

    public ElBuildTrainService(ICaeObjectHighlightService caeObjectHighlightService,
        IAcadDBSetter acadDBSetter,
        IScaledSelectionService acadServicesScaledSelection,
        IAcadNetFactory netFactory,
        IMessageBox messageBox
    )
    {
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(caeObjectHighlightService, nameof(caeObjectHighlightService));
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
        _caeObjectHighlightService = caeObjectHighlightService;
        _acadDBSetter = acadDBSetter;
        _acadServicesScaledSelection = acadServicesScaledSelection;
        _netFactory = netFactory;
        _messageBox = messageBox;
    }

    /// <summary>
    /// Climbs from the object's slave to the head of its train and returns the head's output.
    /// Returns null when any link is missing or when the head output feeds nothing.
    /// </summary>
    public IScsCableOut? HeadOut(IAcadObject trainObject)
    {
        ScsCableSlave? cableSlave = GetCableSlave(trainObject);
        if (cableSlave is null) return null;
        var slavePath = new List<ScsCableSlave>();
        IAcadObject? headObj = GetTrainHead(cableSlave, ref slavePath)?.ParentObject;
        if (headObj is null) return null;
        ScsCableOut? headOut = GetCableOut(headObj);
        if (headOut is null) return null;
        if (headOut.SlaveList.Count <= 0) return null;
        return headOut;
    }

    private static ScsCableSlave GetTrainHead(ScsCableSlave cableSlave, ref List<ScsCableSlave> slavePath)
    {
        // slavePath records every slave visited, so a loop in the master links ends the climb at
        // the repeated slave instead of recursing forever.
        if (slavePath.Contains(cableSlave))return cableSlave;
        slavePath.Add(cableSlave);
        if (cableSlave.Master == null)return cableSlave;
        if (cableSlave.Master is not ScsCableOut cableOut)return cableSlave;
        IAcadObject? cableOutObject = cableOut.ParentObject;
        if (cableOutObject == null) return cableSlave;
        ScsCableSlave? parentSlave = cableOutObject.GetChild<ScsCableSlave>();
        if (parentSlave == null)return cableSlave;
        return GetTrainHead(parentSlave, ref slavePath);
    }

    public void ShowOwner()
    {
        // Asks for one object and shows, in a plain message box, the title of the owner whose
        // output its slave is attached to.
        GlobalId id = _acadServicesScaledSelection.SelectWo(string.Empty);
        if (id.IsNull) return;
        IAcadNet net = _netFactory.NewNet();
        IAcadObject? acadObject = net.OpenObject(id);
        ScsCableSlave? cableSlave = acadObject?.GetChild<ScsCableSlave>();
        if (cableSlave?.Master == null) return;
        _messageBox.Show(cableSlave.Master.MainAcadNodeOwner!.TitleName);
    }

    public void BuildTrainFromLast()
    {
        GlobalId[] scaledIds = _acadServicesScaledSelection.SelectWoSet('\n' + LocalizationManager.GetLocalizedString(Selectelectricaobjects));
        var ids = scaledIds?.ToList() ?? new List<GlobalId>();
        IAcadObject? lastOut = GetLastOut();
        // Putting the previous train's last object first makes the new selection hang off its
        // output, which extends that train.
        if(lastOut is not null) ids.Insert(0, lastOut.AcId);
        BuildTrain(ids);
    }
    public void BuildTrain()
    {
        GlobalId[]? ids = _acadServicesScaledSelection.SelectWoSet('\n' + LocalizationManager.GetLocalizedString(Selectelectricaobjects));
        // Unlike BuildTrainFromLast, this treats a null selection as an error rather than as an
        // empty list.
        Guard.ThrowIf.Variable.IsNull(ids, nameof(ids));
        BuildTrain(ids);
    }

    private void BuildTrain(IReadOnlyCollection<GlobalId>? ids)
    {
        IAcadNet net = _netFactory.NewNet();
        ScsCableOut? cableOut = BuildTrain(net, ids);
        if (cableOut is not null) 
        {
            var info = new ConnectHighlightInfo();
            // Highlighting starts at the owner of the first output and spreads through every
            // consumer chained below it.
            HighLightConsumers(cableOut.MainAcadNodeOwner, info);
            _caeObjectHighlightService.HighlightStructure(info);
            _caeObjectHighlightService.ResetWithResponse('\n' + LocalizationManager.GetLocalizedString(Pleaseselectalltheelectricalelements));
        }
    }

    public IAcadObject? GetLastOut()
    {
        IAcadNet net = _netFactory.NewNet();
        // The id is reopened only if the object still exists and the net's data access accepts it
        // as a wise object; otherwise no last train is reported.
        if (_lastTrainId != null && net.ObjectDataAccess.IsObjectAlive(_lastTrainId.Value) && net.ObjectDataAccess.IsWiseObject(_lastTrainId.Value))
            return net.OpenObject(_lastTrainId.Value);
        return null;
    }
    private ScsCableOut? BuildTrain(IAcadNet net, IReadOnlyCollection<GlobalId>? ids)
    {
        if (ids is null || ids.Count <= 0) return null;
        ScsCableOut? overflowCableOut = null, returnCableOut = null;
        // Links consecutive objects: the previous object's output is cleared and given the current
        // object's slave. For a selection A, B, C, this makes A feed B and B feed C, and C's
        // output is cleared after the loop. If an object's output cannot be found,
        // overflowCableOut becomes null, so the next object is not attached to anything.
        foreach (GlobalId id in ids)
        {
            if (id.IsNull) continue;
            IAcadObject? aObj = net.OpenObject(id);
            if (aObj is not ITrainSupport) continue;
            ScsCableSlave? cableSlave = GetCableSlave(aObj);
            if (cableSlave is null) continue;
            if (overflowCableOut is not null)
            {
                overflowCableOut.RemoveAll();
                overflowCableOut.AddSlave(cableSlave);
            }
            overflowCableOut = GetCableOut(aObj);
            if (overflowCableOut is null) continue;
            returnCableOut ??= overflowCableOut;
            _lastTrainId = id;
        }
        if (overflowCableOut is not null) overflowCableOut.RemoveAll();
        // When the output found first is also the one held at the end, as with a single usable
        // object or none, nothing is saved and null is returned.
        if (returnCableOut == overflowCableOut) return null;
        net.ModelObjects.SaveMeModifiedObjects();
        return returnCableOut;
    }

    private static ScsCableOut? GetCableOut(IAcadObject trainObject)
    {
        // An object with sub-feeder objects resolves through them only when there is exactly one;
        // with zero or several, the result is null. GetCableSlave applies the same rule.
        if (trainObject is ICaeSubFiderObjects subFiderObjects)
        {
            var idn = subFiderObjects.FiderObjects;
            if (idn.Count == 1) return idn[0].GetChild<ScsCableOut>();
            return null;
        }
        return trainObject.GetChild<ScsCableOut>();
    }

    private static ScsCableSlave? GetCableSlave(IAcadObject trainObject)
    {
        if (trainObject is ICaeSubFiderObjects subFiderObjects)
        {
            var idn = subFiderObjects.FiderObjects;
            if (idn.Count == 1) return idn[0].GetChild<ScsCableSlave>();
            return null;
        }
        return trainObject.GetChild<ScsCableSlave>();
    }
    public void DestroyTrain()
    {
        IAcadNet net = _netFactory.NewNet();
        net.Load();

        int currentPaperId = _acadDBSetter.GetCurrentPaperId();
        // Only train-capable nodes on the paper currently active in the drawing are considered,
        // matched by the paper id in each object's AcId.
        var trainSupports = net.Nodes.OfType<ITrainSupport>().Where(obj => currentPaperId== obj.AcId.paperId).ToList();

        var trainObjects = new List<IAcadObject>();
        foreach (ITrainSupport trainObject in trainSupports)
        {
            List<ScsCableSlave> cableSlaves = trainObject.CabelSlaves;
            if (cableSlaves.Count == 0) continue;
            ScsCableSlave cableSlave = cableSlaves[0];
            // Objects whose first slave has no master are not part of a train and are skipped.
            if (cableSlave.Master == null) continue;

            if (!trainObjects.Contains(cableSlave))
                trainObjects.Add(cableSlave.MainAcadNodeOwner!);
            if (!trainObjects.Contains(cableSlave.Master))
                trainObjects.Add(cableSlave.Master.MainAcadNodeOwner!);
        }

        if (trainObjects.Count == 0)
        {
            _caeObjectHighlightService.ResetWithResponse('\n' + LocalizationManager.GetLocalizedString(Nevisyventsyavlenienatinog));
            return;
        }

        var highLighInfo = new ConnectHighlightInfo();
        foreach (IAcadObject o in trainObjects)
            highLighInfo.GreenObjects.Add(o.AcId);
        // Shows every train member in green while the nested DestroyTrain prompts for wires.
        // Afterwards the remaining members are highlighted again, since detached objects were
        // removed from the list.
        _caeObjectHighlightService.HighlightStructure(highLighInfo, '\n' + LocalizationManager.GetLocalizedString(Vyselectetevozhdisushd));
        DestroyTrain(net, trainObjects);
        highLighInfo = new ConnectHighlightInfo();
        foreach (IAcadObject o in trainObjects)
            highLighInfo.GreenObjects.Add(o.AcId);
        _caeObjectHighlightService.HighlightStructure(highLighInfo);
        _caeObjectHighlightService.ResetWithResponse('\n' + LocalizationManager.GetLocalizedString(Otmenaprodolzhenaperstros));
    }

    private void DestroyTrain(IAcadNet net, ICollection<IAcadObject> trainObjects)
    {
        GlobalId[]? scaledIds = _acadServicesScaledSelection.SelectWoSet('\n' + LocalizationManager.GetLocalizedString(Vyberiteprovodpodlezas));
        if (scaledIds is null || scaledIds.Length==0) return;
        var destroyObjs = new List<IAcadObject>();
        foreach (GlobalId id in scaledIds)
        {
            // Only vertical cable objects are detached. All of their outputs are emptied and every
            // slave is removed from its master, and both sides are marked modified so the final
            // save stores them.
            if (net.OpenObject(id) is not ScsVerticalCableObject cableObject) continue;
            foreach (ScsCableOut obj in cableObject.CabelOuts)
            {
                obj.RemoveAll();
                obj.Modify();
                destroyObjs.Add(obj.MainAcadNodeOwner!);
            }
            foreach (ScsCableSlave slave in cableObject.CabelSlaves)
            {
                if (slave.Master == null) continue;
                IAcadMasterSlaveObject master = slave.Master;
                master.RemoveSlave(slave);
                master.Modify();
            }
            destroyObjs.Add(cableObject);
        }
        // Removing the detached objects lets the caller re-highlight only what still belongs to a
        // train.
        foreach (IAcadObject destroyObj in destroyObjs)
            trainObjects.Remove(destroyObj);
        net.ModelObjects.SaveMeModifiedObjects();
    }
    /// <summary>
    /// Depth-first walk that adds acadObj to the green set, then adds every consumer below it,
    /// reached through each slave listed on its output.
    /// </summary>
    public void HighLightConsumers(IAcadObject? acadObj, ConnectHighlightInfo highLighInfo)
    {
        if(acadObj is null) return;
        highLighInfo.GreenObjects.Add(acadObj.AcId);
        ScsCableOut? cableOut = GetCableOut(acadObj);
        if (cableOut is null) return;
        if (cableOut.SlaveList.Count == 0) return;
        foreach (AcadObjectRef o in cableOut.SlaveList)
        {
            if (o.RefObject is not ScsCableSlave cableSlave) continue;
            HighLightConsumers(cableSlave.MainAcadNodeOwner, highLighInfo);
        }
    }
}
