/*
 * Holds a calculated heating circulation ring as drawing data so that its results can be shown
 * read-only in the property grid and the structure tree. CopyParamsFromCalcRing fills it from the
 * calculation ring, since Name and StandPipes have private setters: it copies the name, rounded
 * pressure figures, length, segments and standpipe list, records a reference to the drawing node
 * of each ring object that has one, and then saves. Property attributes set the order, labels and
 * visibility of the displayed values. The attached menu provider adds a button that highlights the
 * referenced objects on the plan.
 */
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.Dwg;
using Prisarix.Heating.Nets.Calc.Dwg.PropertyVisible;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Heating.Nets.Calc
{
    [UgoType(6522, Text = HtNetsLocalizationDictionary.ЦиркуляционноеКольцо, Version = Version)]
    [PropertyGridMenuProvider(typeof(HeatingCirculatingRingMenu))]
    internal sealed class HeatingCirculatingRingDwg : AcadData, IHeatingCirculatingRingDwg
    {
        /// <summary>
        /// Passed to the UgoType attribute as the stored-data version of this class.
        /// </summary>
        public const int Version = 4;
        /// <summary>
        /// Keeps the full-precision length, because only the Length getter rounds.
        /// </summary>
        private double _length;

        [UgoProperty(PrpType = PropertyType.ObjectRefs)]
        public List<AcadObjectRef> RingObjectsIds { get; set; } = new List<AcadObjectRef>();

        public HeatingCirculatingRingDwg(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// Must run after construction to populate the ring, and net is needed to resolve each
        /// calculation object to its drawing view.
        /// </summary>
        public void CopyParamsFromCalcRing(IAcadNet net, IHeatingCirculatingRing heatingCirculatingRing)
        {
            Name = heatingCirculatingRing.Name;
            // Rounded to two decimals for display, so 12.3456 becomes 12.35.
            PreassureDiff = Math.Round(heatingCirculatingRing.PreassureDiff, 2);
            RegulationPreassureDiff = heatingCirculatingRing.RegulationPreassureDiffInkPa;
            AveragePreassureLoss = Math.Round(heatingCirculatingRing.AveragePreassureLoss, 2);
            Length = heatingCirculatingRing.Length;
            IsMain = heatingCirculatingRing.IsMain;
            // Divided by 1000 before rounding, which matches the kPa named in the label key, so
            // 15432 becomes 15.43.
            PreassureLoss = Math.Round(heatingCirculatingRing.PreassureLoss / 1000, 2);
            // ToList builds a list now instead of keeping the calculation ring's lazy sequence.
            Segments = heatingCirculatingRing.Segments.ToList();
            StandPipes = heatingCirculatingRing.StandPipes;

            // Appends to RingObjectsIds, and objects whose view is not an AcadNode are skipped and
            // leave no reference.
            foreach (var calcModelObject in heatingCirculatingRing.Objects)
            {
                var slave = calcModelObject.GetModelObjectView(net) as AcadNode;
                if (slave == null) continue;

                // Each reference is created with this ring as its owner and points at the node's
                // AutoCAD id.
                RingObjectsIds.Add(new AcadObjectRef(this) { AcId = slave.AcId });
            }

            // Saves only after every value and reference is set, so the stored data matches the
            // calculation.
            SaveMe();
        }

        [UgoProperty]
        [PropertyOrder(100)]
        [Property(Text = PlatformLocalizationDictionary.Имя, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        public string Name { get; private set; }

        [UgoProperty]
        [PropertyOrder(110)]
        [Property(Text = HtNetsLocalizationDictionary.ГлавноеКольцо, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        public bool IsMain { get; set; }

        [UgoProperty]
        [PropertyOrder(120)]
        [Property(Text = PlatformLocalizationDictionary.Длина, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        public double Length
        {
            // Rounds on every read, so a stored 12.3456 displays as 12.35 while _length keeps the
            // full value.
            get => _length.Round(2);
            set => _length = value;
        }

        [UgoProperty]
        [PropertyOrder(130)]
        [Property(Text = HtNetsLocalizationDictionary.УдельныеПотериДавления, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        public double AveragePreassureLoss { get; set; }

        [UgoProperty]
        [PropertyOrder(140)]
        [Property(Text = HtNetsLocalizationDictionary.СуммарныеПотериДавления_Rl_Z_кПа, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        public double PreassureLoss { get; set; }

        /// <summary>
        /// Shown or hidden by the HeatingCirculatingRingDwgIsNotMain filter, in line with TreeText
        /// showing this percentage only for rings that are not main.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(150)]
        [DynamicPropertyFilter(typeof(PropertyVisible.HeatingCirculatingRingDwgIsNotMain))]
        [Property(Text = HtNetsLocalizationDictionary.РазницаПотериДавления, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        public double PreassureDiff { get; set; }

        [UgoProperty]
        [PropertyOrder(160)]
        [DynamicPropertyFilter(typeof(PropertyVisible.HeatingCirculatingRingDwgIsNotMain))]
        [Property(Text = HtNetsLocalizationDictionary.РазницаПотериДавлениякПа, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        public double RegulationPreassureDiff { get; set; }

        [UgoProperty]
        [PropertyOrder(170)]
        [Property(Text = HtNetsLocalizationDictionary.ПереченьCтояков, Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true)]
        public string StandPipes { get; private set; }

        public IEnumerable<IHeatingSegment> Segments { get; set; }
        public IEnumerable<IHeatingCalcModelObject> Objects { get; set; }

        public override string TreeText
        {
            get
            {
                // A main ring shows just its name, for example "Ring 1", and any other ring adds
                // its difference, for example "Ring 2, 12.35%".
                return IsMain ? Name : $"{Name}, {PreassureDiff.ToInvariantString()}%";
            }
        }

        /// <summary>
        /// The icon also depends on IsMain, so main and other rings look different in the tree.
        /// </summary>
        public override Enum Image => IsMain ? Images.HEATING_CIRCULATION_RING : Images.HEATING_NOT_MAIN_CIRCULATION_RING;
    }
}
