/*
 * Orders fire-zone table records by their fire-zone value, placing a null record before any
 * non-null one and leaving the comparison of the two strings to StringNumberCompareHelper.
 */
using System.Collections.Generic;

using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.FireZoneReport
{
   /// <summary>
   /// Компарер для сортировки записей зон пожаротушения по порядковому номеру
   /// </summary>
   internal sealed class FireZoneByNumberComparer : IComparer<OpsFireZoneTableRecord>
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

         // GetFireZone prefers the master record's zone when a master was given and its zone is
         // not null, so such a record sorts by the master's value.
         return StringNumberCompareHelper.Compare(x.GetFireZone(), y.GetFireZone());
      }
   }
}
