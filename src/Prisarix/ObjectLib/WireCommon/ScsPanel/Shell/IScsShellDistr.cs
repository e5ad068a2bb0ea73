/*
 * Describes a distribution shell. It extends IScsShell and the same drawing, tree, database and
 * marking interfaces that a panel uses, and adds building info marking, a DbScsShellDistr record
 * and a read-only list of panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.SCS;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;

public interface IScsShellDistr : IScsShell, IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged,
    I3DObjectView, IComparable, IMarkableObject, IExtensionableObject, ISaveObject, INetObject, IBuildingInfoMark
{
    DbScsShellDistr Db { get; }
    IReadOnlyList<IScsPanel> PanelList { get; }
    /// <summary>
    /// The possible ScsMarkingType values are UpDown, DownUp and IEC60297.
    /// </summary>
    ScsMarkingType MarkingType { get; }
}
