using Prisarix.ObjectLib.SCS.Db.DbPorts;
using System;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

/*
Computes slot occupancy for switch panel modules from socket port counts.
A module occupies as many slots as its socket has ports, and at least one slot.
*/
internal static class SwitchPanelKitModuleSizeProvider
{
   // Occupancy of a placed wrapper resolved through its linked DB socket, when available
   public static int GetOccupiedSlotsCount(DbScsUtpSocketWrapper wrapper)
   {
      // A wrapper without a linked socket counts as 0 slots, while a socket always counts at least
      // 1.
      return wrapper.LinkedDbObject == null
         ? 0
         : GetOccupiedSlotsCount(wrapper.LinkedDbObject);
   }

   // Occupancy of an unplaced template socket (range usage, probe rectangles)
   public static int GetOccupiedSlotsCount(DbScsUtpSocket socket)
   {
      // Example: PortCount 24 gives 24 slots; PortCount 0 still gives 1.
      return Math.Max(socket.PortCount, 1);
   }
}
