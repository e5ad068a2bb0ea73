/*
 * Holds two process-wide int-to-int maps, one for controls and one for cords. Clear assigns new
 * empty dictionaries instead of emptying the old ones, so any code still holding an old reference
 * keeps seeing its previous contents.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWiresControl
{
    public static class DbWireConverterToElWires
    {
        public static Dictionary<int, int> ControlsIdCashe = new Dictionary<int, int>(); 
        public static Dictionary<int, int> CordIdCashe = new Dictionary<int, int>(); 

        public static void Clear()
        {
            ControlsIdCashe = new Dictionary<int, int>();
            CordIdCashe = new Dictionary<int, int>();
        }      
    }
}
