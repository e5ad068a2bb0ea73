/*
 * Runs the hydraulic steps over circulating rings. CalcCirculatingRingsDiameters walks the network
 * breadth-first from its root to give each trace a minimum diameter. It then recalculates every
 * ring and marks the one with the highest pressure loss as main. CalcSmallRings repeats the
 * main-ring search over the rings chosen for balancing and measures each other ring's pressure
 * shortfall against the main ring. It then numbers segments, main ring first, sorts the rings by
 * shortfall and names them. Each step shows its own progress form, which is disposed when the step
 * ends.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers;

[Component]
public sealed class HeatingHydralicRingCalculator : IHeatingHydralicRingCalculator
{
    #region Fields
    /// <summary>
    /// Supplies MaxWaterVelocity, the upper velocity bound used when sizing traces.
    /// </summary>
    private readonly IHtSettingService _htSettingService;
    #endregion

    #region Constructor
    public HeatingHydralicRingCalculator(IHtSettingService htSettingService)
    {
        ThrowIf.Argument.IsNull(htSettingService, nameof(htSettingService));
        _htSettingService = htSettingService;
    }
    #endregion

    #region Implementation of IHeatingHydralicRingCalculator

    /// <summary>
    /// Вычисление диаметров циркуляционных колец
    /// </summary>
    /// <param name="network">Сеть расчета</param>
    public void CalcCirculatingRingsDiameters(IHeatingCalcNetwork network)
    {
        ThrowIf.Argument.IsNull(network, nameof(network));
        var root = network.Root;
        ThrowIf.Variable.IsNull(root, "root");
        var modelObjects = network.ModelObjects;
        ThrowIf.Variable.IsNull(modelObjects, "modelObjects");
        // Diameters are set before the main-ring search, which recalculates every ring's
        // parameters. The search's return value is dropped here; its effect is the IsMain flag.
        SetInitialDiameters(root, modelObjects.Count);
        var networkRings = network.Rings;
        ThrowIf.Variable.IsNull(networkRings, "rings");
        FindMainCirculatingRing(networkRings);
    }

    /// <summary>
    /// Расчет малых колец циркуляции
    /// </summary>
    /// <param name="network">Сеть расчета</param>
    public void CalcSmallRings(IHeatingCalcNetwork network, BalancingRings calcType)
    {
        ThrowIf.Argument.IsNull(network, nameof(network));
        var networkRings = network.Rings;
        ThrowIf.Variable.IsNull(networkRings, nameof(networkRings));
        // With AllRings every ring is used; otherwise only the selected ones are used. The chosen
        // list is stored as the network's balancing rings, and the main ring is picked from it
        // alone.
        var rings = calcType == BalancingRings.AllRings ? networkRings : networkRings.Where(ring=>ring.SelectedForBalancing).ToList();
        network.BalancingRings = rings;
        var mainRing = FindMainCirculatingRing(rings);
        // An empty ring list yields no main ring, and then no differences, segments or names are
        // computed.
        if (mainRing is null)
        {
            return;
        }
        CalcSmallRingsPreassureDiff(rings, mainRing);
        // The main ring's segments are numbered from 1. The returned next free number continues
        // into the small rings.
        int currentRingNumber = mainRing.CreateSegments(1);
        CreateSegmentsForSmallRingsSections(rings, currentRingNumber);
        // The sort is ascending by PreassureDiff, and names are assigned after it, so ring numbers
        // follow that order.
        rings.InsertionSort((ring1, ring2) => ring1.PreassureDiff.CompareTo(ring2.PreassureDiff));
        NameRings(rings);
    }


    #region Specific methods
    /// <summary>
    /// Расчет начальных диаметров
    /// </summary>
    /// <param name="root">Корневая (начальная) вершина</param>
    /// <param name="allObjectsCount">Количество объектов сети</param>
    private void SetInitialDiameters(IHeatingCalcModelObject root, int allObjectsCount)
    {
        // Breadth-first walk from the root. A vertex reached through several parents can still be
        // enqueued again after being dequeued, so the visited set skips repeat visits.
        var querue = new Queue<IHeatingCalcModelObject>();
        querue.Enqueue(root);

        var passedModelObjectsHashSet = new HashSet<IHeatingCalcModelObject>();

        using var progressForm = new ProgressForm(allObjectsCount);
        progressForm.Show();
        progressForm.ProgressHeaderText = HtNetsLocalizationDictionary.РасчетМинимальныхДиаметров.GetLocalizedString();
        progressForm.Update();
        while (querue.Any())
        {
            var curHtMo = querue.Dequeue();
            var addedNewElement = passedModelObjectsHashSet.Add(curHtMo);

            if (!addedNewElement)
            {
                continue;
            }

            var htTrace = curHtMo as IHeatingCalcTraceModelObject;
            // Only traces get a minimum diameter, based on the allowed velocity range. Other
            // objects are just passed through.
            htTrace?.SetMinDiameterByAllowVelocity(HydralicCalcConstants.MinVelocity, _htSettingService.Settings.MaxWaterVelocity);

            var childrenVertices = curHtMo.ChildrenVertices;
            ThrowIf.Variable.IsNull(childrenVertices, "childrenVertices");

            // Children already waiting in the queue are not added again. Queue.Contains is a
            // linear scan.
            foreach (var vertexInfo in childrenVertices.Where(vertexInfo => !querue.Contains(vertexInfo)))
            {
                querue.Enqueue(vertexInfo);
            }
            // Progress counts distinct objects visited, out of the total passed to the form.
            progressForm.ProgressValue = passedModelObjectsHashSet.Count();
        }
    }

    /// <summary>
    /// Имя для каждого кольца
    /// </summary>
    private void NameRings(IEnumerable<IHeatingCirculatingRing> rings)
    {
        // The main ring gets a fixed name and does not use up a number. For example, the order [A,
        // main, B] gives A the number 1 and B the number 2.
        int ringNum = 1;
        foreach (var ring in rings)
        {
            if (ring.IsMain)
            {
                ring.Name = HtNetsLocalizationDictionary.ГлавноеКольцо.GetLocalizedString();
                continue;
            }
            ring.Name = string.Format(HtNetsLocalizationDictionary.K_.GetLocalizedString(), ringNum);
            ringNum++;
        }
    }

    /// <summary>
    /// Поиск главного циркуляционного кольца
    /// </summary>
    private IHeatingCirculatingRing? FindMainCirculatingRing(IReadOnlyCollection<IHeatingCirculatingRing> rings)
    {
        // Starting from double.MinValue with <= means any non-empty list selects a ring, even if
        // its losses are negative. On ties the later ring wins.
        var maxPressureLoss = double.MinValue;
        IHeatingCirculatingRing? mainRing = null;

        using var progressForm = new ProgressForm(rings.Count);
        progressForm.Show();
        progressForm.ProgressHeaderText = HtNetsLocalizationDictionary.ПоискГлавногоЦиркуляционногоКольца.GetLocalizedString();
        progressForm.Update();
        foreach (var ring in rings)
        {
            ring.RecalcRingParams();
            // Every ring's flag is cleared during the scan, so only the ring found ends up main.
            ring.IsMain = false;
            var ringPreassureLoss = ring.PreassureLoss;
            if (maxPressureLoss <= ringPreassureLoss)
            {
                maxPressureLoss = ringPreassureLoss;
                mainRing = ring;
            }
            progressForm.ProgressValue++;
        }

        if (mainRing is not null)
        {
            mainRing.IsMain = true;
        }

        return mainRing;
    }

    /// <summary>
    /// Вычисление перепада давления в малых кольцах
    /// </summary>
    private void CalcSmallRingsPreassureDiff(IReadOnlyCollection<IHeatingCirculatingRing> rings, IHeatingCirculatingRing mainRing)
    {
        using var progressForm = new ProgressForm(rings.Count);
        progressForm.Show();
        progressForm.ProgressHeaderText = HtNetsLocalizationDictionary.РасчетМалыхЦиркуляционныхКолец.GetLocalizedString();
        progressForm.Update();
        // The main ring is the reference, so its difference is zero.
        mainRing.PreassureDiff = 0;
        mainRing.RegulationPreassureDiff = 0;
        var mainCircleHashSet = new HashSet<IHeatingCalcModelObject>(mainRing.Objects);

        foreach (var ring in rings.Where(ring => ring != mainRing))
        {
            var curCircleHashSet = new HashSet<IHeatingCalcModelObject>(ring.Objects);
            // Only the parts the two rings do not share are compared, because shared objects add
            // the same loss to both rings.
            var mainRingObjectsWithoutCurrentRingObjects = mainRing.Objects.Where(obj => !curCircleHashSet.Contains(obj)).ToList();
            var currentRingObjectsWithoutMainRingObjects = ring.Objects.Where(obj => !mainCircleHashSet.Contains(obj)).ToList();

            // Local resistance is recalculated over each full ring before its unshared part is
            // summed.
            HydralicCalcHelper.RecalcLocalResistance(mainRing.Objects);
            var mainRingPreassureLoss = HydralicCalcHelper.CalcPreassureLoss(mainRingObjectsWithoutCurrentRingObjects);

            HydralicCalcHelper.RecalcLocalResistance(ring.Objects);
            var curRingPreassureLoss = HydralicCalcHelper.CalcPreassureLoss(currentRingObjectsWithoutMainRingObjects);

            // A main-ring loss near zero would make the percentage divide by zero, so both
            // differences become 0.
            if (!mainRingPreassureLoss.EqualsWithEpsilon(0, 0.00001))
            {
                // For example, a main-only loss of 5000 and a ring-only loss of 4000 give
                // PreassureDiff = 20 (percent) and RegulationPreassureDiff = 1000. A positive
                // value means the small ring loses less than the main ring.
                ring.PreassureDiff = (mainRingPreassureLoss - curRingPreassureLoss) / mainRingPreassureLoss * 100;
                ring.RegulationPreassureDiff = (mainRingPreassureLoss - curRingPreassureLoss);
            }
            else
            {
                ring.PreassureDiff = 0;
                ring.RegulationPreassureDiff = 0;
            }
            progressForm.ProgressValue++;
        }
    }

    /// <summary>
    /// Нумерация второстепенных циркуляционных участков
    /// </summary>
    private static void CreateSegmentsForSmallRingsSections(IEnumerable<IHeatingCirculatingRing> rings, int startNumber)
    {
        // Aggregate passes the next free segment number from one non-main ring to the next, in
        // list order.
        rings.Where(ring => !ring.IsMain).Aggregate(startNumber, (current, heatingCirculatingRing) => heatingCirculatingRing.CreateSegments(current));
    }
    #endregion
    #endregion
}
