namespace Prisarix.ObjectLib.WireCommon.BuildingModel;

using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors;

/// <summary>
/// Places sockets in the given rooms.
/// </summary>
public interface IAutoPlaceWpService
{
   /// <summary>
   /// Размещение розеток в комнате.
   /// </summary>
   void AutoPlaceWpsInRoom(IEnumerable<IRoomContour> room,bool placeEvenly);
}
