/*
 * Internal manager contract for a lighting calculation. Calculate takes a calculation type and a
 * selected rectangle index. Rectangles, result records, installability and installation are then
 * all addressed by integer indexes.
 */
using Prisarix.Electrica.Calc;
using Prisarix.ObjectLib.ESN.LumRoomData;
using System.Collections.Generic;

namespace Prisarix.Electrica.Calc.LightCalc
{
    internal interface ILightCalcMgr
    {
        void Calculate(CalculationType calculationType, int selectedRect);
        List<string> GetRectList();
        List<ElLightCalcResultRecord> GetResultRecords(int index);
        bool InstallLight(int index, int lightRecordIndex, LightingCountType lightingCount);
        bool IsEnableLightingInstall(int rectData, int lightRecord);
    }
}
