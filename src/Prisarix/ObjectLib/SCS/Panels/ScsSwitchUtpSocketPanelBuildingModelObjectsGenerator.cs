/*
 * Turns a switch UTP socket panel into building-model objects: the panel's own space items plus
 * one SocketModelObject per socket slot. GenerateSocketModelObjects dispatches on PanelType, and
 * each branch reads space instances from the panel's Db, splits them into panel items and socket
 * items, maps the panel's attached ports by number, and matches every socket to a port through its
 * slot number. All objects are built by the injected IElementModelCreator, and any it returns as
 * null are left out of the result. Pre-assembled panels read a DbScsPanel space and label each
 * socket with one localized text, while assembled panels read a DbSwitchPanelKit and link each
 * socket to its wrapped Db object.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.Space;
using Prisarix.Common.Guard;
using Prisarix.Graphic;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.Panels;

internal sealed class ScsSwitchUtpSocketPanelBuildingModelObjectsGenerator
{
    /// <summary>
    /// Stored without a null check; every building-model object this class returns is produced
    /// through it.
    /// </summary>
    public ScsSwitchUtpSocketPanelBuildingModelObjectsGenerator(IElementModelCreator elementModelCreator)
    {
        _elementModelCreator = elementModelCreator;
    }


    public List<IBuildingModelObject> GenerateSocketModelObjects(ScsSwitchUtpPanel panel)
    {
        ThrowIf.Argument.IsNull(panel);

        // Only PreAssembled and Assembled are handled; any other PatchPanelType value throws
        // ArgumentOutOfRangeException.
        switch (panel.PanelType)
        {
            case Db.Enums.PatchPanelType.PreAssembled:
                return GeneratePreAssembledSocketModelObjects(panel);

            case Db.Enums.PatchPanelType.Assembled:
                return GenerateAssembledSocketModelObjects(panel);

            default:
                throw new ArgumentOutOfRangeException();
        }
    }


    private List<IBuildingModelObject> GeneratePreAssembledSocketModelObjects(ScsSwitchUtpPanel panel)
    {
        var result = new List<IBuildingModelObject>();

        // A panel with no Db yields an empty list rather than an error.
        if (panel.Db is null) return result;

        var portByNumber = BuildPortByNumber(panel);

        // DbPanel19SpaceItem items become panel objects and DbScsModuleSlot items become sockets;
        // the Db is cast to DbScsPanel to reach its Space.
        GetPartitionSpaceItemInstances(((DbScsPanel) panel.Db).Space.Instances,
            out var firstCollection, panelItem => panelItem is DbPanel19SpaceItem,
            out var secondCollection, slotItem => slotItem is DbScsModuleSlot);

        AddPanelModelObjects(panel, firstCollection, result);

        // Localized once before the loop and reused as IfcObjectType, IfcDescription and IfcName
        // of every socket here, so these sockets never fall back to a Db name.
        var notEqualPortType = LocalizationManager.Localize(ObjectLibScsLocalizationDictionary.PorPortTypeNotEqualPortTypeInSlot);

        foreach (var instance in secondCollection)
        {
            if (instance is null) continue;

            var slot = (DbScsModuleSlot) instance.Item;
            // A slot number with no attached port leaves port null, and the socket then keeps its
            // default port and cord values.
            portByNumber.TryGetValue(slot.SlotNumber, out var port);

            var portCommonModelObject = new SocketModelObject
            {
                SlotNumber = slot.SlotNumber,
                GraphicProvider = instance.Item.GraphicProvider,
                IfcObjectType = notEqualPortType,
                IfcDescription = notEqualPortType,
                IfcName = notEqualPortType
            };

            FillPortProperties(portCommonModelObject, port);

            AddModelObject(panel, result, instance, portCommonModelObject);
        }

        return result;
    }

    private List<IBuildingModelObject> GenerateAssembledSocketModelObjects(ScsSwitchUtpPanel panel)
    {
        var result = new List<IBuildingModelObject>();

        // Only a DbSwitchPanelKit Db is handled in this branch; a null Db or any other type yields
        // an empty list.
        if (panel.Db is not DbSwitchPanelKit switchPanelKit) return result;

        var portByNumber = BuildPortByNumber(panel);

        GetPartitionSpaceItemInstances(switchPanelKit.Instances,
            out var firstCollection, item => item is DbScsSwitchUtpPanelWrapper,
            out var secondCollection, item => item is DbScsUtpSocketWrapper);

        AddPanelModelObjects(panel, firstCollection, result);

        foreach (var instance in secondCollection)
        {
            if (instance is null) continue;

            var linkDbWrapper = (DbScsUtpSocketWrapper) instance.Item;
            portByNumber.TryGetValue(linkDbWrapper.SlotNumber, out var port);

            // The Ifc fields stay unset here, so SocketModelObject derives IfcName and
            // IfcDescription from LinkedDbObject when that is a DbScsPortObject.
            var portCommonModelObject = new SocketModelObject
            {
                RefToDb = linkDbWrapper.LinkedDbObject,
                SlotNumber = linkDbWrapper.SlotNumber
            };

            FillPortProperties(portCommonModelObject, port);

            AddModelObject(panel, result, instance, portCommonModelObject);
        }

        return result;
    }

    /// <summary>
    /// Maps port number to attached ScsPort, skipping panel ports with nothing attached; if two
    /// panel ports share a number the later one overwrites. For example ports 1 and 2 with only
    /// port 2 attached give a map holding just key 2.
    /// </summary>
    private static Dictionary<int, ScsPort> BuildPortByNumber(ScsSwitchPanel panel)
    {
        var portByNumber = new Dictionary<int, ScsPort>();

        foreach (var panelPort in panel.PanelPorts)
        {
            var port = panelPort.AttachedPort;
            if (port is not null) portByNumber[panelPort.Number] = port;
        }

        return portByNumber;
    }

    /// <summary>
    /// With a null port the socket is left untouched; otherwise PortUsing is turned into text by
    /// EnumManager.GetStringValue, and CableName stays null when the port has no cord or the cord
    /// has no Db.
    /// </summary>
    private static void FillPortProperties(SocketModelObject socketModelObject, ScsPort? port)
    {
        if (port is null) return;

        socketModelObject.PortMark = port.PortMark;
        socketModelObject.PortName = port.PortName;
        socketModelObject.PortType = port.PortType;
        socketModelObject.PortPourpose = port.PortPourpose;
        socketModelObject.PortUsing = EnumManager.GetStringValue(port.PortUsing);
        socketModelObject.Mask = port.Mask;
        socketModelObject.CableName = port.UsingCord?.Db?.DbName;
        socketModelObject.CordMark = port.CordMark;
        socketModelObject.CordMarkFull = port.CordMarkFull;
        socketModelObject.CableLengthInMeters = port.CabelLengthInMeters;
        socketModelObject.AddCableLength = port.AddLength;
        socketModelObject.RealCableLengthInMeters = port.RealCabelLengthInMeters;
        socketModelObject.UsingPairs = port.UsingPairs;
        socketModelObject.MasterShellName = port.MasterShellName;
        socketModelObject.MasterPanelName = port.MasterPanelName;
        socketModelObject.MasterPanelMarkName = port.MasterPanelMarkName;
        socketModelObject.MasterShellId = port.MasterShellId;
        socketModelObject.MultiLetterCode = port.MultiLetterCode;
        socketModelObject.MasterShellNumber = port.MasterShellNumber;
        socketModelObject.MasterPanelId = port.MasterPanelId;
        socketModelObject.MasterPort = port.MasterPort;
    }

    /// <summary>
    /// ParentOwner is set to the panel's AcId so each socket object points back to its panel; a
    /// null result from the creator adds nothing.
    /// </summary>
    private void AddModelObject(AcadObject panel, ICollection<IBuildingModelObject> list, IDbSpaceItemInstance<IDbSpaceElementItem> instance,
        SocketModelObject socketModelObject)
    {
        var bmoPanelItem =
            _elementModelCreator.CreateElementFromDbSpaceItemInstance(panel, instance, socketModelObject);

        if (bmoPanelItem is null) return;

        bmoPanelItem.ParentOwner = panel.AcId;
        list.Add(bmoPanelItem);
    }

    /// <summary>
    /// Unlike sockets, each panel item is created with the panel itself as its model object and
    /// gets no ParentOwner.
    /// </summary>
    private void AddPanelModelObjects(AcadObject panel, List<IDbSpaceItemInstance<IDbSpaceElementItem>> instances,
        ICollection<IBuildingModelObject> list)
    {
        foreach (var panel19Instance in instances)
        {
            if (panel19Instance is null) continue;

            var bmoPanel19 = _elementModelCreator.CreateElementFromDbSpaceItemInstance(panel, panel19Instance, panel);

            if (bmoPanel19 is not null) list.Add(bmoPanel19);
        }
    }

    /// <summary>
    /// Instances that are not IDbSpaceItemInstance&lt;IDbSpaceElementItem&gt; (null included) or
    /// whose item has no GraphicProvider are dropped. The first predicate wins: an item matching
    /// both goes only to firstGroup, one matching neither is dropped, and both lists keep source
    /// order.
    /// </summary>
    private static void GetPartitionSpaceItemInstances(IReadOnlyList<IDbSpaceItemInstance<IDbSpaceItem>> source,
        out List<IDbSpaceItemInstance<IDbSpaceElementItem>> firstGroup, Func<IDbSpaceItem, bool> firstPredicate,
        out List<IDbSpaceItemInstance<IDbSpaceElementItem>> secondGroup, Func<IDbSpaceItem, bool> secondPredicate)
    {
        firstGroup = new List<IDbSpaceItemInstance<IDbSpaceElementItem>>();
        secondGroup = new List<IDbSpaceItemInstance<IDbSpaceElementItem>>();

        foreach (var spaceItemInstance in source)
        {
            if (spaceItemInstance is not IDbSpaceItemInstance<IDbSpaceElementItem> typedInstance) continue;

            if (typedInstance.Item.GraphicProvider is null) continue;

            if (firstPredicate.Invoke(typedInstance.Item))
            {
                firstGroup.Add(typedInstance);
                continue;
            }
            if (secondPredicate.Invoke(typedInstance.Item))
            {
                secondGroup.Add(typedInstance);
            }
        }
    }


    private readonly IElementModelCreator _elementModelCreator;
}
