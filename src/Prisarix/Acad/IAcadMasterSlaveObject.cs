/*
 * Contract for an object that has one master and a list of slaves held as AcadObjectRef entries.
 * Slaves are added and removed by object or by global id, or all at once. Four events report
 * changes to the slave and port collections, so listeners can track them without polling
 * SlaveList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Acad.Module;
using Prisarix.Acad.Objects;

namespace Prisarix.Acad;

public interface IAcadMasterSlaveObject :
     IAcadObject,
     INode,
     IRefToDb,
     IItemContainerOwner,
     INotifyPropertyChanged,
     I3DObjectView,
     IComparable,
     IMarkableObject,
     IExtensionableObject,
     ISaveObject,
     INetObject
{
    IAcadMasterSlaveObject Master { get; set; }

    List<AcadObjectRef> SlaveList { get; }

    void AddSlave(IAcadMasterSlaveObject slaveObj);

    void RemoveSlave(IAcadMasterSlaveObject slaveObj);

    void RemoveAll();

    void RemoveSlave(GlobalId id);

    event EventHandler<SlaveCollectionChangedEventArgs> OnRemoveSlave;
    event EventHandler<SlaveCollectionChangedEventArgs> OnAppendSlave;
    event EventHandler<SlaveCollectionChangedEventArgs> OnRemovePort;
    event EventHandler<SlaveCollectionChangedEventArgs> OnAppendPort;
}
