/*
 * A vertical trace object. It combines routing, drawing, tree, database, marking, extension,
 * saving and net roles from its base interfaces and declares a read-only Length of its own.
 */
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.ComponentModel;

namespace Prisarix.CAE.Module;

public interface IVerticalTrace : IRouteElement, IAcadObject, INode, IRefToDb,
	IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IComparable,
	IMarkableObject, IExtensionableObject, ISaveObject, INetObject
{
	double Length { get; }
}
