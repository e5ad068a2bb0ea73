/*
 * Describes a cord as a specification item with a database id that is also a drawing object in the
 * tree, nets and 3D view. Its only own member is the settable diameter.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using System.ComponentModel;

namespace Prisarix.SCS
{
	public interface ICord : IDbSpecificationObject, IDbIdProvider, IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IMarkableObject, IExtensionableObject, ISaveObject, INetObject
	{
		/// <summary>Диметр шнура</summary>
		double Diameter { get; set; }
	}
}
