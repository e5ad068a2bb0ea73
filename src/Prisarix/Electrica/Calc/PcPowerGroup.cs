/*
 * Models the power-consumer group of a load calculation as a tree node with nine fixed consumer
 * subgroups, and combines their results into the group's installed, calculated and per-phase
 * powers. Calculate first recomputes SfWeight, the percentage of installed power coming from the
 * sanitary and fridge subgroups. It then runs the base calculation and picks a combining rule from
 * the building type of the root result. Education, health care and entertainment buildings add
 * fridge and sanitary calculated power with a reduction factor, and warm tool shops treat the
 * dishwasher as a separate load that replaces the sum only when it dominates; other types add all
 * nine subgroups through the base list calculation. The special rules share one pattern: remember
 * the working installed power, add the extra subgroups, recompute Kc as a weighted average, derive
 * cos phi and current from apparent power, then correct for phase imbalance.
 */
using System;
using System.Collections.Generic;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.SP130;
using Prisarix.Studio.Tree;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.Calc;

/// <summary>
///     ПО "Потребители мощности"
/// </summary>
public sealed class PcPowerGroup : PcGroup
{
    #region Content

    /// <summary>
    ///     Санитария
    /// </summary>
    public SgSanitaryware Sanitaryware { get; } = new();

    /// <summary>
    ///     ПМПУ
    /// </summary>
    public SgLifting Lifting { get; } = new();

    /// <summary>
    ///     Холодильник
    /// </summary>
    public SgFridge Fridge { get; } = new();

    /// <summary>
    ///     Холодильник конденсационный
    /// </summary>
    public SgFridgeCond FridgeCond { get; } = new();

    /// <summary>
    ///     Силовая нагрузка
    /// </summary>
    public SgPowerLoad PowerLoad { get; } = new();

    /// <summary>
    ///     Пищеблок
    /// </summary>
    public SgFood Food { get; } = new();

    /// <summary>
    ///     Пищеблок внутренний
    /// </summary>
    public SgMFood MFood { get; } = new();

    /// <summary>
    ///     Посудомоечная машина
    /// </summary>
    public SgDishWasher DishWasher { get; } = new();

    /// <summary>
    ///     Рабочий духовой шкаф
    /// </summary>
    public SgOven WorkOven { get; } = new();

    #endregion

    #region Coefficients

    /// <summary>
    ///     Sфрс
    /// </summary>
    public double SfWeight { get; private set; } = 100;

    #endregion

    #region Init

    /// <summary>
    ///     Конструктор
    /// </summary>
    public PcPowerGroup()
    {
        // The same subgroup instances added as tree children here are the ones summed by the
        // calculation methods below.
        Text = ElsLocalizationDictionary.ConsumersOfPower.GetLocalizedString();
        Children.Add(Sanitaryware);
        Children.Add(Lifting);
        Children.Add(Fridge);
        Children.Add(FridgeCond);
        Children.Add(PowerLoad);
        Children.Add(Food);
        Children.Add(MFood);
        Children.Add(DishWasher);
        Children.Add(WorkOven);
    }

    internal void Clear()
    {
        Sanitaryware.Clear();
        Lifting.Clear();
        Fridge.Clear();
        FridgeCond.Clear();
        PowerLoad.Clear();
        WorkOven.Clear();
    }

    #endregion

    #region Calculation

    /// <summary>
    ///     Расчет
    /// </summary>
    public override void Calculate(DbFider.PhaseCountEnum poleCount)
    {
        // Runs before any summing, so SfWeight reflects the installed powers the subgroups hold at
        // this call.
        CalculateWeightSanitaryWareAndFridge();

        base.Calculate(poleCount);

        // The root result must be a PcData, otherwise the cast throws; undefined, residential,
        // public, office and industrial buildings use the plain sum, as does any unlisted value.
        switch (((PcData)RootResult).BuildingType)
        {
            case BuildingTypeEnum.Undefined:
                CalculatePowerDefault(poleCount);
                break;
            case BuildingTypeEnum.Residential:
                CalculatePowerDefault(poleCount);
                break;
            case BuildingTypeEnum.PublicMultifunctional:
                CalculatePowerDefault(poleCount);
                break;
            case BuildingTypeEnum.Office:
                CalculatePowerDefault(poleCount);
                break;
            case BuildingTypeEnum.EducationOrHealCare:
                // 0.6 here and 0.7 below are the factors applied to the fridge and sanitary
                // calculated powers in CalculateEatIn.
                CalculateEatIn(poleCount, 0.6);
                break;
            case BuildingTypeEnum.EntertainmentCenters:
                CalculateEatIn(poleCount, 0.7);
                break;
            case BuildingTypeEnum.WarmToolShops:
                CalculateEatSupplyLine(poleCount);
                break;
            case BuildingTypeEnum.Industrial:
                CalculatePowerDefault(poleCount);
                break;
            default:
                CalculatePowerDefault(poleCount);
                break;
        }
    }

    private void CalculateEatSupplyLine(DbFider.PhaseCountEnum poleCount)
    {
        // The dishwasher is left out of the base sum so its load can be compared against the rest
        // of the group below.
        var items = new List<PcResult> { Sanitaryware, Lifting, Fridge, FridgeCond, PowerLoad, Food, MFood, WorkOven };

        base.Calculate(items, poleCount);

        //посудомоечна машина ( выносить во вторую группу )
        var pDish = DishWasher.Pcalc + 0.65 * Pcalc;
        // Working installed power before the dishwasher is added; it weights the group's own Kc in
        // the average below.
        var tPinstWork = Pinst_work;

        // Installed powers include the dishwasher on both branches of the check that follows.
        Pinst += DishWasher.Pinst;
        Pinst_work += DishWasher.Pinst_work;
        Pabc_inst += DishWasher.Pabc_inst;
        Pa_inst += DishWasher.Pa_inst;
        Pb_inst += DishWasher.Pb_inst;
        Pc_inst += DishWasher.Pc_inst;

        // The dishwasher wins when its calculated power exceeds 35% of the rest: with Pcalc 10, a
        // dishwasher at 5 gives 11.5 and replaces the sum, while one at 3 gives 9.5, so the group
        // keeps 10 and the dishwasher's calculated power is not added.
        if (pDish > Pcalc)
        {
            //перерасчет мощностей
            Pabc = Pabc * 0.65 + DishWasher.Pabc;
            Pa = Pa * 0.65 + DishWasher.Pa;
            Pb = Pb * 0.65 + DishWasher.Pb;
            Pc = Pc * 0.65 + DishWasher.Pc;

            Qabc = Qabc * 0.65 + DishWasher.Qabc;
            Qa = Qa * 0.65 + DishWasher.Qa;
            Qb = Qb * 0.65 + DishWasher.Qb;
            Qc = Qc * 0.65 + DishWasher.Qc;

            Pcalc = DishWasher.Pcalc + 0.65 * Pcalc;
            Qcalc = DishWasher.Qcalc + 0.65 * Qcalc;

            // Weighted mean by working installed power: 20 kW at 0.5 plus a 5 kW dishwasher at 0.8
            // gives (10 + 4) / 25 = 0.56; a zero total falls back to 1.
            Kc = Pinst_work > 0
                ? (tPinstWork * Kc + DishWasher.Pinst_work * DishWasher.Kc) / Pinst_work
                : 1;

            // Cos phi and current are rederived from the new P and Q; zero apparent power gives
            // cos phi 1.
            var bSp = ElPowerCalculator.Sp(Pcalc, Qcalc);
            CosPhi = bSp > 0 ? Pcalc / bSp : 1;
            Icalc = ElPowerCalculator.CalculateCurrent(bSp, poleCount);
        }

        // Runs on both branches, after the totals are final.
        RecalcPowerByPhaseDisbalance(poleCount);
    }

    private void CalculateEatIn(DbFider.PhaseCountEnum poleCount, double kSpF11)
    {
        // Fridge and sanitaryware are excluded here and added afterwards, their calculated powers
        // reduced by kSpF11.
        var items = new List<PcResult> { Lifting, FridgeCond, PowerLoad, Food, MFood, WorkOven, DishWasher };

        base.Calculate(items, poleCount);

        //холодильники + санитария
        Pabc_inst += Fridge.Pabc_inst + Sanitaryware.Pabc_inst;
        Pa_inst += Fridge.Pa_inst + Sanitaryware.Pa_inst;
        Pb_inst += Fridge.Pb_inst + Sanitaryware.Pb_inst;
        Pc_inst += Fridge.Pc_inst + Sanitaryware.Pc_inst;

        // Captured before the fridge and sanitary working power is added, so Kc below weights the
        // base result by its own share.
        var tPinstWork = Pinst_work;
        Pinst += Fridge.Pinst + Sanitaryware.Pinst;
        Pinst_work += Fridge.Pinst_work + Sanitaryware.Pinst_work;

        // Only calculated powers are reduced: with kSpF11 0.6, fridge Pcalc 4 and sanitary Pcalc 6
        // add 6 to Pcalc, while their installed powers went in unreduced.
        Pabc += kSpF11 * (Fridge.Pabc + Sanitaryware.Pabc);
        Pa += kSpF11 * (Fridge.Pa + Sanitaryware.Pa);
        Pb += kSpF11 * (Fridge.Pb + Sanitaryware.Pb);
        Pc += kSpF11 * (Fridge.Pc + Sanitaryware.Pc);

        Qabc += kSpF11 * (Fridge.Qabc + Sanitaryware.Qabc);
        Qa += kSpF11 * (Fridge.Qa + Sanitaryware.Qa);
        Qb += kSpF11 * (Fridge.Qb + Sanitaryware.Qb);
        Qc += kSpF11 * (Fridge.Qc + Sanitaryware.Qc);

        Pcalc += kSpF11 * (Fridge.Pcalc + Sanitaryware.Pcalc);
        Qcalc += kSpF11 * (Fridge.Qcalc + Sanitaryware.Qcalc);

        Kc = Pinst_work > 0
            ? (tPinstWork * Kc + Fridge.Pinst_work * Fridge.Kc + Sanitaryware.Pinst_work * Sanitaryware.Kc) / Pinst_work
            : 1;

        var sp = ElPowerCalculator.Sp(Pcalc, Qcalc);
        CosPhi = sp > 0 ? Pcalc / sp : 1;
        Icalc = ElPowerCalculator.CalculateCurrent(sp, poleCount);

        RecalcPowerByPhaseDisbalance(poleCount);
    }

    private void CalculatePowerDefault(DbFider.PhaseCountEnum poleCount)
    {
        // All nine subgroups are summed by the base list calculation with no extra factors.
        var items = new List<PcResult>
        {
            Sanitaryware,
            Lifting,
            Fridge,
            FridgeCond,
            PowerLoad,
            Food,
            MFood,
            DishWasher,
            WorkOven
        };
        base.Calculate(items, poleCount);
    }

    private void CalculateWeightSanitaryWareAndFridge()
    {
        // Sanitaryware, the fridge and the condensing fridge together form the sanitary part of
        // the share.
        double pSanitaryware = 0;
        pSanitaryware += Sanitaryware.InstPower;
        pSanitaryware += Fridge.InstPower;
        pSanitaryware += FridgeCond.InstPower;

        double pAll = pSanitaryware; // Санитария
        pAll += Lifting.InstPower; // ПМПУ
        pAll += PowerLoad.InstPower; // Силовая нагрузка
        pAll += Food.InstPower; // Пищеблок
        pAll += MFood.InstPower; // Пищеблок внутренний
        pAll += DishWasher.InstPower; // Посудомоечная машина
        pAll += WorkOven.InstPower; // Рабочий духовой шкаф

        // SfWeight is a percentage: a 30 kW sanitary part out of 120 kW total gives 25; a total of
        // zero sets 100 instead of dividing by zero.
        if (pAll.EqualsWithEpsilon(0))
            SfWeight = 100;
        else
            SfWeight = pSanitaryware / pAll * 100;
    }

    #endregion

    /// Получить иконки, для отображения на дереве нагрузок. Иконки должны быть перечислением и описаны в Enum.Images.cs 
    public override IEnumerable<Enum> Images => new List<Enum> { Calc.Images.Power };
}
