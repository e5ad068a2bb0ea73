/*
 * Embeds objects of type T, a class implementing ITraceVerticalObject, into canals, for either a
 * single room contour or a list of them.
 */
using System.Collections.Generic;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE.Project;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.ObjectLib.WireCommon.EmbedObjects;

public interface IEmbedObjectInCanalService
{
    void EmbedWorkPlacesInCanal<T>(IRoomContour room) where T : class, ITraceVerticalObject;
    void EmbedWorkPlacesInCanal<T>(List<IRoomContour> rooms) where T : class, ITraceVerticalObject;
}
