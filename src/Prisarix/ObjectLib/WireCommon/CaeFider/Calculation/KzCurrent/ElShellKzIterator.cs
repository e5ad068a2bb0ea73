/*
 * Prepares short-circuit resistances while walking a shell feeder tree. For each feeder, DoBefore
 * adds the feeder's own resistance to the totals in KzResistUp, clamps a non-positive active total
 * to 0.1 and copies the result to each supply feeder. When a starting chain was given, the
 * feeder's devices are also turned into ChainSegment entries and passed down. Group feeders hand
 * their totals to a nested group-network iterator, while input feeders get short-circuit and shock
 * currents calculated directly. DoAfter does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.KzCurrent;

internal sealed class ElShellKzIterator : ElShellIterator
{
    private readonly ElKzParameters _parameters;
    private readonly List<IChainSegment> _beforeSegments;

    /// <summary>
    /// _beforeSegments stays null when no chain is given. That null later turns off all chain
    /// building, for both the device list and the network root.
    /// </summary>
    public ElShellKzIterator(ElKzParameters parameters, IReadOnlyList<IChainSegment> beforeChain)
    {
        _parameters = parameters;
        if (beforeChain != null)
        {
            // The list is copied, so later changes to the caller's list do not reach this
            // iterator.
            _beforeSegments = new(beforeChain);
        }
    }

    protected override void DoBefore(ICaeFider thisItem, ICaeFider prevItem, IList<object> upItems)
    {
        Guard.ThrowIf.Argument.IsNull(thisItem, nameof(thisItem));

        thisItem.Modify();
        thisItem.CalcResultModify();
        thisItem.SupplyFidersCache = thisItem.GetShellSupplyFiders(true);

        //если сопротивление нулевое - то присваиваем его равным 0.1 Ом
        thisItem.KzResistUp.Znull += thisItem.FiderActiveResistance;
        // These are running sums: when the parent's SetChildResistances has run for this feeder,
        // KzResistUp already holds the parent's totals. Active resistance is added to the direct,
        // zero-sequence and Znull sums alike.
        thisItem.KzResistUp.Rkz_up += thisItem.FiderActiveResistance;
        thisItem.KzResistUp.Xkz_up += thisItem.FiderReactiveResistance;
        thisItem.KzResistUp.Rkz_up_0 += thisItem.FiderActiveResistance;
        thisItem.KzResistUp.Xkz_up_0 += thisItem.FiderReactiveResistance;

        // Only Rkz_up is tested, but Znull and Rkz_up_0 are reset as well; the reactive sums are
        // kept. For example, an upstream total of 0 plus a feeder value of 0 gives 0, so all three
        // become 0.1.
        if (thisItem.KzResistUp.Rkz_up <= 0)
        {
            thisItem.KzResistUp.Znull = 0.1;
            thisItem.KzResistUp.Rkz_up = 0.1;
            thisItem.KzResistUp.Rkz_up_0 = 0.1;
        }


        //устанавливаем сопротивления дочерних щитов
        ICollection<ChainSegment> fiderDevices = null;
        if (_beforeSegments != null)
        {
            // Each device gets its active value for R1, R0 and ZNull and its reactive value for X1
            // and X0.
            fiderDevices = thisItem.GetChainSegments().Select(x => new ChainSegment
            {
                Description = $"{thisItem.BoardName}; {thisItem.Label}; {x.DeviceType}",
                X0 = x.ReactiveResistance,
                X1 = x.ReactiveResistance,
                R1 = x.ActiveResistance,
                R0 = x.ActiveResistance,
                ZNull = x.ActiveResistance
            }).ToList();
        }

        SetChildResistances(thisItem, fiderDevices);


        if (thisItem.FiderType == DbFider.FiderTypeEnum.Group)
        {
            var elGroupNetItem = thisItem.FiderGroupNet?.RootItem as ElGroupNetItem;
            if (elGroupNetItem == null)
            {
                return;
            }

            SetItemResistance(thisItem, elGroupNetItem, fiderDevices);
            var elGroupKzIterator = new ElGroupKzIterator(_parameters);
            elGroupKzIterator.DoPass(elGroupNetItem, null, upItems);
        }
        else if (thisItem.FiderType == DbFider.FiderTypeEnum.Input)
        {
            CalculateInputKz(thisItem);
        }
    }

    //устанавливаем сопротивления для сети
    private void SetItemResistance(ICaeFider itemFrom, ElGroupNetItem rootItem, ICollection<ChainSegment> fiderDevices)
    {
        // The network root starts from this feeder's totals. Its chain is built in order: the
        // iterator's starting chain, the chain inherited in KzResistUp, then this feeder's own
        // devices.
        rootItem.CalcData.SetResistanceFrom(itemFrom.KzResistUp);
        if (_beforeSegments == null)
        {
            return;
        }

        rootItem.CalcData.ChainBefore = new(_beforeSegments);
        if (itemFrom.KzResistUp.ChainBefore != null)
        {
            rootItem.CalcData.ChainBefore.AddRange(itemFrom.KzResistUp.ChainBefore);
        }

        if (fiderDevices != null)
        {
            rootItem.CalcData.ChainBefore.AddRange(fiderDevices);
        }
    }

    /// <summary>
    /// Each supply feeder gets its own copy of the device list, while the ChainSegment objects
    /// inside are shared. When fiderDevices is null, the children's ChainBefore is left unchanged.
    /// </summary>
    private static void SetChildResistances(ICaeFider thisItem, ICollection<ChainSegment> fiderDevices)
    {
        foreach (var item in thisItem.SupplyFidersCache)
        {
            item.KzResistUp.SetResistanceFrom(thisItem.KzResistUp);
            if (fiderDevices != null)
            {
                item.KzResistUp.ChainBefore = new(fiderDevices);
            }
        }
    }

    //рассчитываем токи кз, для простого вывода
    private void CalculateInputKz(ICaeFider thisFider)
    {
        ScsElKzResult kzResult = thisFider.CalcResult.KzResult;
        kzResult.ClearResistance();
        kzResult.SetResistanceFrom(thisFider.KzResistUp);

        // A calculation mode other than these two leaves the currents uncalculated and raises no
        // error.
        switch (_parameters.KzCalcMode)
        {
            case (KzCalcModeEnum.PHASE_NULL_MODE):
                kzResult.CalculatePhaseNullIkz(_parameters.IsCalcMinMode, VoltageData.UKz1, VoltageData.Ukz3);
                break;
            case (KzCalcModeEnum.GOST_MODE):
                kzResult.CalculateGostIkz(_parameters.IsCalcMinMode, VoltageData.UKz1, VoltageData.Ukz3);
                break;
        }

        // Shock current uses the single-phase maximum for a single-phase feeder and the
        // three-phase maximum for a three-phase one. Any other phase count throws after the
        // currents are already stored.
        switch (thisFider.PhaseCount)
        {
            case DbFider.PhaseCountEnum.Single:
                thisFider.CalcResult.KzResult.PhaseCount = 1;
                ElGroupKzIterator.CalculateIShock(thisFider.CalcResult.KzResult.Ikz_max_1, thisFider.CalcResult.KzResult);
                break;
            case DbFider.PhaseCountEnum.Triple:
                thisFider.CalcResult.KzResult.PhaseCount = 3;
                ElGroupKzIterator.CalculateIShock(thisFider.CalcResult.KzResult.Ikz_max_3, thisFider.CalcResult.KzResult);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        thisFider.Modify();
        thisFider.CalcResultModify();
    }

    protected override void DoAfter(ICaeFider thisItem, ICaeFider prevItem, IList<object> upItems)
    {
    }
}
