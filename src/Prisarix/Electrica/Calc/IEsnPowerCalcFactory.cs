/*
 * Power calculation factory contract that adds one operation to IPowerCalcFactory: computing
 * PcData for a list of technical equipment. The inputs are board input type, building type, a
 * SpBuildingT11 entry, calculation mode and season.
 */
using System.Collections.Generic;
using Prisarix.Electrica;
using Prisarix.ModuleBase;
using Prisarix.Electrica.Calc;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.SP130;

namespace Prisarix.Electrica.Calc
{
    public interface IEsnPowerCalcFactory : ICwComponent, IPowerCalcFactory
    {
        PcData CalculatePower(List<TechnicalEquip> list, BoardInputType inputType, BuildingTypeEnum buildingTypeEnum, SpBuildingT11 buildingT11, PowerCalculationMode calculationMode, PowerCalculationSeason season);
    }
}
