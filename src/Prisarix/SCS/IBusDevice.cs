/*
 * Describes a bus device as a master/slave drawing object that also takes part in the tree,
 * database links, 3D view, markers, saving and nets. It reports whether it is a master device and
 * whether a connection object may be created with another device.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System.ComponentModel;

namespace Prisarix.SCS
{
	public interface IBusDevice : IAcadMasterSlaveObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IMarkableObject, IExtensionableObject, ISaveObject, INetObject, IDbIdProvider, IAreaObject
	{
		/// <summary>Db объект</summary>
		IDbObject Db { get; }

		/// <summary>флаг мастер устройства</summary>
		bool IsMasterDevice { get; }

		/// <summary>проверка возможности создвания объекта связи</summary>
		bool IsCanConnectWith(IBusDevice device);

		GlobalId UgoId { get; }
	}
}
