/*
 * Orders fire-zone table records by their rooms value: null records come first, and two non-null
 * records are compared through StringNumberCompareHelper.
 */
using System.Collections.Generic;

using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.FireZoneReport
{
   /// <summary>
   /// Компарер для сортировки записей зон пожаротушения по номерам помещений
   /// </summary>
   internal sealed class FireZoneByRoomsComparer : IComparer<OpsFireZoneTableRecord>
   {
      /// <inheritdoc />
      public int Compare(OpsFireZoneTableRecord x, OpsFireZoneTableRecord y)
      {
         if (x == null && y == null)
         {
            return 0;
         }

         if (x == null)
         {
            return -1;
         }

         if (y == null)
         {
            return 1;
         }

         // GetRooms takes the master record's Rooms when a master exists and that value is not
         // null, so such a record sorts under the master's rooms.
         return StringNumberCompareHelper.Compare(x.GetRooms(), y.GetRooms());
      }
   }
}
