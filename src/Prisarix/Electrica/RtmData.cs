/*
 * Calculates design loads by the RTM method for two consumer lists, RtmEquipment and
 * RtmBriefEquipment. One of the two results is chosen as the total, and it is later copied into
 * the inherited result fields. Calculate must run before TotalResult, TotalRecords, IsVisible or
 * SetTotalResults are used, because only Calculate sets _totalResult and TotalRecords. When
 * RootResult returns a master RtmData for this item, the master decides which list is used, the
 * utilisation-factor value Kp, the Nef threshold and the shield type. Otherwise this item uses its
 * own values. Kp normally comes from table T1 or T2, chosen by shield type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Prisarix.CAE;
using Prisarix.CAE.Model.TableService;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.RTM;
using Prisarix.SP130;
using Prisarix.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Extensions;

namespace Prisarix.Electrica;

/// <summary>
/// Содержит информацию для расчета нагрузок через РТМ
/// </summary>
public sealed class RtmData : PcResult
{
    /// <summary>
    /// Cодержит информацию для расчета нагрузок через РТМ
    /// </summary>
    public RtmData()
    {
        Text = ElectricaCalcLocalizationDictionary.ПитающаяСеть_РТМ.GetLocalizedString();
    }

    /// <summary>
    /// Нагрузки для расчета
    /// </summary>
    public IList<ElConsumerData>? RtmEquipment { get; set; }

    /// <summary>
    /// Нагрузки для расчета
    /// </summary>
    public IList<ElConsumerData>? RtmBriefEquipment { get; set; }

    /// <summary>
    /// Возвращает результат расчета
    /// </summary>
    public IRtmResult TotalResult { get=>_totalResult; }

    /// <summary>
    /// Запись с результатами расчета
    /// </summary>
    public IList<IRtmRecord>? TotalRecords { get; private set; }

    internal void Calculate(DbFider.PhaseCountEnum poleCount, PcResult exLoad)
    {
        // Both lists are calculated with the same external load and pole count. Both must be
        // assigned beforehand, because they are dereferenced without a null check.
        RtmResultPair mainPair = CalculateRtmResult(RtmEquipment!, exLoad, poleCount);
        RtmResultPair pair2 = CalculateRtmResult(RtmBriefEquipment!, exLoad, poleCount);

        // The main list wins if its Pp is at least the brief Pp, or if it is positive at all. For
        // example, main 3 and brief 10 picks main, while main 0 and brief 5 picks brief.
        bool rtmResult = mainPair.RtmResult.Pp >= pair2.RtmResult.Pp || mainPair.RtmResult.Pp>0;

        // A subordinate item follows its master's choice of list, so items under one master stay
        // consistent.
        RtmData? rtm = RootResult?.GetMasterResultItem(this) as RtmData;
        if (rtm != null)
        {
            rtmResult = !rtm._totalResult.IsBriefEquipmentResult;
        }
        if (rtmResult)
        {
            SetTotalResult(mainPair);
            _totalResult.IsBriefEquipmentResult = false;

        }
        else
        {
            SetTotalResult(pair2);
            _totalResult.IsBriefEquipmentResult = true;
        }

        // The total's installed power is replaced by the sum of both lists' installed power,
        // whichever list was chosen.
        _totalResult.Pinstn = mainPair.RtmResult.Pinstn + pair2.RtmResult.Pinstn;


    }

    private void SetTotalResult(RtmResultPair res)
    {
        _totalResult = res.RtmResult;
        TotalRecords = res.RtmRecords;
    }
    private sealed class RtmResultPair : Tuple<RtmResult, List<IRtmRecord>>
    {
        public RtmResultPair(RtmResult result, List<IRtmRecord> records) : base(result, records)
        {
        }

        public RtmResult RtmResult => Item1;
        public List<IRtmRecord> RtmRecords => Item2;
    }

    /// <summary>
    /// Builds one RtmRecord per consumer and then accumulates the totals over all records.
    /// </summary>
    private RtmResultPair CalculateRtmResult(IList<ElConsumerData> costumers, PcResult exLoad, DbFider.PhaseCountEnum poleCount)
    {
        List<IRtmRecord> records = new List<IRtmRecord>();
        foreach (var consumerData in costumers)
        {
            var rec = new RtmRecord();
            rec.SetFromData(consumerData);
            records.Add(rec);
        }

        // Phase sums are taken from the records as they stand at this point, before the loop below
        // fills in KiPn and KiPnTg.
        RtmResult result = CalculatePhaseDisbalance(records, exLoad);
        // Pinstn and Pn both sum the nominal power. NPs2 adds Count × Ps² for each record, which
        // feeds the effective-count formula.
        foreach (RtmRecord rec in records.OfType<RtmRecord>())
        {
            result.Pinstn += rec.Pn;
            result.Count += rec.Count;
            result.Pn += rec.Pn;
            rec.KiPn = rec.Ki * rec.Pn;
            rec.KiPnTg = rec.KiPn * rec.TgPhi;
            rec.NPs2 = rec.Count * rec.Ps * rec.Ps;

            result.KiPn += rec.KiPn;
            result.KiPnTg += rec.KiPnTg;
            result.NPs2 += rec.NPs2;
        }

        // An empty list or a zero total power sets Ki, Nef and Kp to 1 and returns before Pp, Qp,
        // Sp and Ip are computed.
        if (result.Pn.EqualsWithEpsilon(0))
        {
            result.Ki = 1;
            result.Nef = 1;
            result.Kp = 1;
            return new RtmResultPair(result, records);
        }

        // Ki is the power-weighted mean of the record values, and Nef is (ΣPn)² / Σ(n·Ps²). For
        // example, ΣPn 20 and NPs2 200 give Nef = 400 / 200 = 2.
        result.Ki = result.KiPn / result.Pn;
        result.Nef = result.Pn * result.Pn / result.NPs2;
        // Above 4 the effective count is truncated toward zero, so 7.8 becomes 7. Values of 4 or
        // less keep their fraction.
        if (result.Nef > 4)
        {
            result.Nef = (int)result.Nef;
        }
        result.Kp = GetKpValue(result.Ki, result.Nef);
        result.Pp = result.Kp * result.KiPn;

        result.Pabc *= result.Kp;
        result.Pa *= result.Kp;
        result.Pb *= result.Kp;
        result.Pc *= result.Kp;

        // With an Lvr shield, Qp is 1.1 × ΣKiPnTg when Nef is at most 10, and the phase Q values
        // are also scaled by 1.1. Otherwise Qp is the plain sum. For any other shield type, Qp and
        // the phase Q values are scaled by Kp, like the active power.
        if (ActualCalcData.BusShellTypeMode == BusShellTypeEnum.Lvr)
        {
            if (IsNefLessThen10(result))
            {
                result.Qp = 1.1 * result.KiPnTg;

                result.Qabc *= 1.1;
                result.Qa *= 1.1;
                result.Qb *= 1.1;
                result.Qc *= 1.1;
            }
            else
            {
                result.Qp = result.KiPnTg;
            }
        }
        else
        {
            result.Qp = result.Kp * result.KiPnTg;

            result.Qabc *= result.Kp;
            result.Qa *= result.Kp;
            result.Qb *= result.Kp;
            result.Qc *= result.Kp;
        }

        result.Sp = ElPowerCalculator.Sp(result.Pp, result.Qp);
        result.CosPhi = result.Pp / result.Sp;
        // A single-phase feeder uses the U220 voltage; every other pole count uses U380.
        double uPh = poleCount == DbFider.PhaseCountEnum.СountPhase1 ? VoltageData.U220 : VoltageData.U380;
        result.Ip = ElPowerCalculator.CalculateCurrent(result.Sp, poleCount, uPh);
         return new RtmResultPair(result, records);
    }

    /// <summary>
    /// When a master exists, its Nef decides the reactive-power branch instead of this item's own
    /// value.
    /// </summary>
    private bool IsNefLessThen10(RtmResult result)
    {
        RtmData? rtm = RootResult?.GetMasterResultItem(this) as RtmData;
        if (rtm != null)
        {
            return rtm._totalResult.Nef <= 10;
        }

        return result.Nef <= 10;

    }

    /// <summary>
    /// Фактические данные из вышестоящего пункта распределения 
    /// </summary>
    private RtmData ActualCalcData =>  
        RootResult?.GetMasterResultItem(this) as RtmData ?? this;
    private BusShellTypeEnum BusShellTypeModeEx
    {
        get
        {
            RtmData? rtm = RootResult?.GetMasterResultItem(this) as RtmData;
            if (rtm != null)
            {
                return rtm.BusShellTypeMode;
            }

            return BusShellTypeMode;
        }
    }

    /// <summary>
    /// A subordinate item reuses its master's Kp, or 1 if the master has no total result. Otherwise
    /// Lvr reads table T1, SpBus_701 reads table T2, and any other shield type throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private double GetKpValue(double Ki, double Nef)
    {
        RtmData? rtm = RootResult?.GetMasterResultItem(this) as RtmData;
        if (rtm != null)
        {
            return rtm.TotalResult?.Kp ?? 1;
        }

        switch (BusShellTypeModeEx)
        {
            case BusShellTypeEnum.Lvr:
                T_1Arg t1Arg = new T_1Arg { Ki = Ki, Neff = Nef };
                return T1.GetValue(t1Arg);
            case BusShellTypeEnum.SpBus_701:
                T_2Arg t2Arg = new T_2Arg { Ki = Ki, Neff = Nef };
                return T2.GetValue(t2Arg);
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Static caches shared by all instances, filled from ITableService on first access.
    /// </summary>
    private static RTM_T_1? _t_1;
    private static RTM_T_2? _t_2;

    /// <summary>
    /// Таблица 1 (Цифровая таблица РТМ 36.18.32.4-92 Табл.1)
    /// </summary>
    public static RTM_T_1 T1
    {
        get
        {
            if (_t_1 == null)
            {
                // The guard throws if the table service returns no table, so T1 never returns
                // null.
                _t_1 = CwPlatform.ResolveNotNull<ITableService>().RTM_T_1;
                Guard.ThrowIf.Variable.IsNull(_t_1, nameof(_t_1));
            }
            return _t_1;
        }
    }

    /// <summary>
    /// Таблица 2 (Цифровая таблица РТМ 36.18.32.4-92 Табл.2)
    /// </summary>
    public static RTM_T_2 T2
    {
        get
        {
            if (_t_2 == null)
            {
                _t_2 = CwPlatform.ResolveNotNull<ITableService>().RTM_T_2;
                Guard.ThrowIf.Variable.IsNull(_t_2, nameof(_t_2));
            }
            return _t_2;
        }
    }
    /// <summary>
    /// Тип щита
    /// </summary>
    public BusShellTypeEnum BusShellTypeMode { get; set; }

    /// <summary>
    /// The selected result. It is assigned only in Calculate and read by master lookups from
    /// subordinate items.
    /// </summary>
    RtmResult _totalResult;

    private RtmResult CalculatePhaseDisbalance(IList<IRtmRecord> records, PcResult exLoad)
    {
        RtmResult result = new RtmResult();
        // The inherited phase fields are zeroed here, and SetTotalResults fills them from the
        // chosen result later.
        Pabc = Pa = Pb = Pc = Qabc = Qa = Qb = Qc = 0;
        foreach (IRtmRecord rec in records)
        {
            // Records without a phase add nothing to any phase sum.
            if (rec.Phase == null)
            {
                continue;
            }
            switch (rec.Phase.Value)
            {
                case ElPhaseEnum.ABC:
                    result.Pabc += rec.KiPn;
                    result.Qabc += rec.KiPnTg;
                    break;
                case ElPhaseEnum.A:
                    result.Pa += rec.KiPn;
                    result.Qa += rec.KiPnTg;
                    break;
                case ElPhaseEnum.B:
                    result.Pb += rec.KiPn;
                    result.Qb += rec.KiPnTg;
                    break;
                case ElPhaseEnum.C:
                    result.Pc += rec.KiPn;
                    result.Qc += rec.KiPnTg;
                    break;
            }
        }
        // The maximum-phase values are filled using the external load passed to Calculate.
        result.FillMaxPhase(exLoad);
        return result;
    }

    /// <summary>
    /// Результат видим только если там было что-то вписано
    /// </summary>
    public override bool IsVisible
    {
        get
        {
            // This depends on Calculate having set TotalRecords; the result is shown only when the
            // chosen list produced at least one record.
            if (TotalRecords!.Count > 0)
            {
                return true;
            }

            return false;
        }
    }

    internal void SetTotalResults()
    {
       // Copies the chosen result into the inherited fields. Kc receives Ki, and Pinst receives
       // the combined installed power of both lists.
       var res = TotalResult;
            Pcalc = res.Pp;
        Qcalc = res.Qp;
        Icalc = res.Ip;
        CosPhi = res.CosPhi;
        Kc = res.Ki;
        Pinst = res.Pinstn;

        Pabc = res.Pabc;
        Pa = res.Pa;
        Pb = res.Pb;
        Pc = res.Pc;
        Qabc = res.Qabc;
        Qa = res.Qa;
        Qb = res.Qb;
        Qc = res.Qc;
    }
}
