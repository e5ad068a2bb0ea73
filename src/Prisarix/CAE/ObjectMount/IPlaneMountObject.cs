/*
 * An object mounted on a plane. Beyond the object, tree, database, marking and saving roles of its
 * base interfaces, it adds a settable mount type and a read-only transform matrix.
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

namespace Prisarix.CAE.ObjectMount;

public interface IPlaneMountObject : IAcadObject, INode, IRefToDb,
	IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IComparable,
	IMarkableObject, IExtensionableObject, ISaveObject, INetObject
{
	/// <summary>
	/// ObjectMountType has aliases that share values, so OnSurface equals OnWall and BeetweenCanals
	/// equals OnCanal.
	/// </summary>
	ObjectMountType PlaneMountType { get; set; }

	AcadObjectTransform TransformMatrix { get; }
}
