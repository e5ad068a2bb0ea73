/*
 * Describes the heating output node of a drawing net. It shares every drawing, tree, database,
 * marking and naming contract of the input node, and adds a settable return temperature and a
 * read-only building index.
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

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingOutput : IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, 
	I3DObjectView, IComparable, IMarkableObject, IExtensionableObject, ISaveObject, INetObject, INameProvider
{
	double ReturnTemperature { get; set; }

	int BuildingIndex { get; }
}
