/*
 * Runs a generic check over power calculation items of type TCalcClass. Check looks at every
 * supply object in the net whose highest calculation is a PcData. From each one it collects every
 * TCalcClass item found anywhere under that calculation's check container and stores it in
 * _checkDic, keyed to its supply object. CheckDeltaU then runs each collected item's own Check and
 * turns the invalid ones into error entries and children of this check. Both the dictionary and
 * Children are rebuilt on each run.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Calc;
using Prisarix.Et;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Electrica.CheckService;

public sealed class ElCheckGeneric<TCalcClass> : CaeBaseCheck
    where TCalcClass : ElCalcCheck
{
    /// <summary>
    /// Maps each collected calculation item to the supply object it was found under.
    /// GetAllPowerCalcItems assigns by indexer, so an item reached from two supply objects keeps
    /// the last one.
    /// </summary>
    [NotNull] private readonly Dictionary<TCalcClass, IElSupplyObject> _checkDic =
        new Dictionary<TCalcClass, IElSupplyObject>();

    public ElCheckGeneric([NotNull] IAcadNet net, object text, object name)
        : base(net)
    {
        Text = LocalizationManager.Localize(text);
        NameOfCheck = LocalizationManager.Localize(name);
    }

    protected override void Check()
    {
        // Clearing both collections first keeps a repeated run from reporting items left over from
        // an earlier run.
        _checkDic.Clear();
        Children.Clear();

        var loadingEqList = AcadNet.GetNodes<IElSupplyObject>();

        foreach (var supObj in loadingEqList)
        {
            var calculationData = supObj.GetPowerCalculations().GetMaxCalculationData() as PcData;
            // A supply object whose maximum calculation is missing or is not a PcData adds nothing
            // to either counter.
            if (calculationData == null)
            {
                continue;
            }

            var data = calculationData.CheckContainer.Children.OfType<EtPowerCalcItem>();
            foreach (var item in data)
            {
                GetAllPowerCalcItems(item, _checkDic, supObj);
            }
        }

        CheckDeltaU();
    }

    /// <summary>
    /// Files every check of type TCalcClass in the item's subtree (the item included) under the
    /// supply object, walking down through the nested calculation items.
    /// </summary>
    private static void GetAllPowerCalcItems(EtPowerCalcItem item, Dictionary<TCalcClass, IElSupplyObject> checkDic,
        IElSupplyObject supplyObject)
    {
        if (item is TCalcClass calcClass)
        {
            checkDic[calcClass] = supplyObject;
        }

        foreach (var child in item.Children.OfType<EtPowerCalcItem>())
        {
            GetAllPowerCalcItems(child, checkDic, supplyObject);
        }
    }

    private void CheckDeltaU()
    {
        foreach (var (calcClass, supplyObject) in _checkDic)
        {
            calcClass.Check();
            if (!calcClass.IsValid)
            {
                CaeCheckErrorObj err;
                // The error text grows with what is known: only the item text when the supply
                // object is not an IAcadObject, then its title, and the main owner's title only
                // when the object is not its own main owner.
                var acadObject = supplyObject as IAcadObject;
                if (acadObject == null)
                {
                    err = new CaeCheckErrorObj(calcClass.Text);
                }
                else if (acadObject.MainOwner != acadObject)
                {
                    err = new CaeCheckErrorObj(
                        $"{calcClass.Text}, {acadObject.TitleName}, {acadObject.MainOwner.TitleName}");
                }
                else
                {
                    err = new CaeCheckErrorObj($"{calcClass.Text}, {acadObject.TitleName}");
                }

                ErrorList.Add(err);

                if (acadObject?.ParentObject != null)
                {
                    err.AddErrorObj(acadObject.ParentObject);
                }

                // Only failing items are added as children, so Children holds one entry per error
                // raised here.
                Children.Add(calcClass);
                CountErrorObject++;
            }
            else
            {
                CountSuccObject++;
            }
        }
    }
}
