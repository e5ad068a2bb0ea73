/*
 * Combines the Acad object, tree node, database reference, 3D view, marker, save and net object
 * contracts into one device type with a settable room-heat flag and project name. It also declares
 * the separate bypass-flag interface that this type inherits.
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
    public interface IHeatingReDrawableDevice : IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView,
        IComparable, IMarkableObject, IExtensionableObject, ISaveObject, INetObject, BrineRiaPresentBypassProvider {
        bool IsRoomHeat { get; set; }
        string ProjectName { get; set; }
    }

    public interface BrineRiaPresentBypassProvider
    {
        bool IsPresentBypass { get; set; }
    }
}
