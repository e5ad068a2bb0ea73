/*
 * Describes the heating input node of a drawing net. Besides its drawing, tree, database, marking
 * and naming contracts, it carries calculation settings: balancing type, feed and air temperature,
 * volume, pump record id and two auto-select flags. It also holds settable calculated results:
 * return temperature, volume, resistance, coolant flow and heat. Pressure, Feed and PumpDbExist
 * are read-only here, and BuildingIndex ties the input to one building.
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

public interface IHeatingInput : IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged,
	I3DObjectView, IComparable, IMarkableObject, IExtensionableObject, ISaveObject, INetObject, INameProvider
{
	BalancingRings BalancingRingsType { get; set; }
	double FeedTemperature { get; set; }

	int BuildingIndex { get; }

	bool AutoSelectDiameters { get; set; }

	bool AutoSelectRadiators { get; set; }
	double AirTemperature { get; set; }
	double Volume { get; set; }
	int PumpDbId { get; set; }
	double Pressure { get; }
	double Feed { get; }
	bool PumpDbExist { get; }
	double CalculatedReturnTemperature { get; set; }
	double CalculatedVolume { get; set; }
	double CalculatedHydralicResistanceDeviceAndHeat { get; set; }
	double CalculatedCoolantFlow { get; set; }
	double CalculatedHeat { get; set; }
}
