/*
 * Describes an object that is both an IPortSlave and an IAreaObject, with a read-only Category
 * string and a settable RoomIndex.
 */
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.CAE.Contours;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.RoomsAndFloors;

public interface IRoomSlave : IPortSlave, IAreaObject
{
	string Category { get; }

	int RoomIndex { get; set; }
}
