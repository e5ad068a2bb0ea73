/*
 * Lighting calculator contract. Its GetLightingNumbers overloads work on room data, optionally
 * narrowed by a rectangle, a light count, or a calculation result with an isEta switch.
 * GetLuxByLightingId reads illuminance into a calculation result. Every operation reports its
 * status as an ErrCode.
 */
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Electrica.Calc;
using Prisarix.SCS;
using System.Collections.Generic;
using PointD = System.Drawing.PointF;

namespace Prisarix.Electrica.Calc
{
    public interface IWsLightCalculator 
    {
	    ErrCode GetLightingNumbers(ElLumRoomData roomData);

	    ErrCode GetLightingNumbers(ElLumRoomData roomData, CwRoomRectData rectData);

	    ErrCode GetLightingNumbers(ElLumRoomData roomData, CwRoomRectData rectData, int lightNum);

	    ErrCode GetLightingNumbers(ElLumRoomData roomData, CwRoomRectData rectData, CwCalculationResult calcRes, bool isEta);

	    ErrCode GetLuxByLightingId(ElLumRoomData roomData, CwRoomRectData rectData, CwCalculationResult calcRes);

		/// <summary>
		/// Settable list of data objects that the implementation works with.
		/// </summary>
		List<IDataObject> LightingList { get; set; }
    }
}
