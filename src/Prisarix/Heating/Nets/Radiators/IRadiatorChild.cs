/*
 * Assembly-internal contract that bundles the same Acad, tree node, database, 3D view, marker,
 * save and net contracts as the choke and device interfaces, adding only a read-only IsPresent
 * flag.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.ComponentModel;

namespace Prisarix.Heating.Nets.Radiators
{
    internal interface IRadiatorChild : IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView,
        IComparable, IMarkableObject, IExtensionableObject, ISaveObject, INetObject
    {
        bool IsPresent { get; }
    }
}
