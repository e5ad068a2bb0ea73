/*
 * Describes a panel as a master-slave drawing object that also acts as a tree node, a
 * database-linked item, a 3D view and a markable, saveable net object. It carries index and
 * marking data, a slot position with its size and end, a depth, nested panels, and front and back
 * block names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;

public interface IScsPanel : IAcadMasterSlaveObject, IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged,
    I3DObjectView, IComparable, IMarkableObject, IExtensionableObject, ISaveObject, INetObject, IDbSpecificationObject, IDbIdProvider,
    ILabeledObject
{
    int PanelIndex { get; set; }
    string PanelMarking { get; set; }
    bool IsDoMarkingPrp { get; set; }
    bool IsMarkablePanel { get; }
    bool IsPanelIndex { get; }
    DbContactTrainProvider ContactTrainProvider { get; }

    /// <summary>
    /// Name is read-only here, but its Markable attribute lets it appear in markings, just as
    /// DescriptionName can.
    /// </summary>
    [Markable(PlatformLocalizationDictionary.Name)]
    string Name { get; }

    [Markable(PlatformLocalizationDictionary.Description)]
    string DescriptionName { get; set; }

    /// <summary>
    /// Of the three slot values, only SlotNumber is settable through a property; SlotSize and
    /// SlotEndNumber are read-only.
    /// </summary>
    int SlotNumber { get; set; }
    int SlotSize { get; }
    int SlotEndNumber { get; }
    double Depth { get; }
    void SetSlotDirect(int slotNumber);
    /// <summary>
    /// Panels can nest, and this read-only list holds the panels inside this one.
    /// </summary>
    IReadOnlyList<IScsPanel> InnerPanels { get; }
    bool ShowPanelInConnectionSevice { get; }
    string BlockFileName { get; }
    string BackBlockFileName { get; }
    string BlockName { get; }
    string BackBlockName { get; }
}
