/*
 * A cable outlet as a master/slave drawing object with tree, database, 3D, marker, save and net
 * behaviour. It also carries the list of database cable references used for the specification.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.SCS
{
	public interface IScsCableOut : IAcadMasterSlaveObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IMarkableObject, IExtensionableObject, ISaveObject, INetObject

	{
		/// <summary>
		/// Ссылка на кабель для спецификации
		/// </summary>
		List<ScsDbCableRef> DbCableList { get; }
	}
}
