/*
 * A drawing object with tree, database, 3D, marker, save and net behaviour. It also reports a
 * master device number as a string.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using System.ComponentModel;

namespace Prisarix.SCS
{
	public interface IMasterDeviceNumberProvider : IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IMarkableObject, IExtensionableObject, ISaveObject, INetObject
	{
		string MasterDeviceNumber
		{
			get;
		}
	}
}
