/*
 * A serializable tree node for an electrical board whose children are technical equipment items.
 * It loads them from a table file named by BoardFile under a given folder and saves them back
 * there. It carries board settings and rounded calculated values shown in a property grid, and
 * picks its tree image from the input type. A context-menu command hands the equipment of the
 * board, or of the selected boards, to the platform's automatic plan-placement service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evos.Api.Model;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Te;
using static Prisarix.ObjectLib.ESN.Te.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.SP130;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Evos.Api.Common.Families;
using Prisarix.ObjectLib.ESN.Te.PropertyVisible;

namespace Prisarix.Electrica
{
    [ItemSerializable]
    public sealed class TechEquipBoard : ItemComposite
    {
        public static ITechnicalEquipService TeService => TechnicalEquip.TeService;

        [ColumnInfo(Name = "BoardFile", ColumnNumber = 2)]
        public string BoardFile { get; set; } = string.Empty;

        /// <summary>
        /// A new board starts with a localized default file name in place of the empty initializer.
        /// </summary>
        public TechEquipBoard()
        {
            BoardFile = ElsLocalizationDictionary.NewFile.GetLocalizedString();
        }

        [ColumnInfo(Name = "TeCounter", ColumnNumber = 3)]
        [ItemPropertySerializable]
        public int TeCounter { get; set; } = 1;

        /// <summary>
        /// Fetched from TeContainerR2 for this board on each access, not cached.
        /// </summary>
        public List<TechnicalEquip> TeList => TeContainerR2.GetTeList(this);

        #region Properties

        private string _boardName = string.Empty;
        [PropertyOrder(100)]
        [Property(Text = ElsLocalizationDictionary.BoardName, Category = PlatformLocalizationDictionary.Common)]
        [ColumnInfo(Name = "BoardName", ColumnNumber = 1)]
        [ItemPropertySerializable]
        public string BoardName
        {
            get => _boardName;
            // Keeping Text in step makes the tree label follow the board name.
            set
            {
                _boardName = value; 
                Text = value;
            }
        }

        private BoardInputType _inputType;
        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.MountType, Category = PlatformLocalizationDictionary.Common)]
        [ItemPropertySerializable]
        public BoardInputType InputType
        {
            get => _inputType;
            // The tree image depends on InputType, so image listeners are notified on every
            // change.
            set
            {
                _inputType = value;
                OnImagesChanged();
            }
        }

        /// <summary>
        /// Shown only when the IsSp filter allows it, and listed under the SP calculation category.
        /// </summary>
        [DynamicPropertyFilter(typeof(IsSp))]
        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.MountType, Category = ElsLocalizationDictionary.SpCalculation)]
        [ItemPropertySerializable]
        public BuildingTypeEnum BuildingType { get; set; }

        [DynamicPropertyFilter(typeof(IsSp))]
        [PropertyOrder(102)]
        [Property(Text = ElsLocalizationDictionary.SpBuildingT11, Category = ElsLocalizationDictionary.SpCalculation)]
        [ItemPropertySerializable]
        public SpBuildingT11 BuildingT11 { get; set; }

        private double _pinst;
        [PropertyOrder(200)]
        [ColumnInfo(Name = "Pinst")]
        [Property(Text = WireCommonLocalizationDictionary.PInstW1, Category = CaeProjectLocalizationDictionary.CalculationValues, ReadOnly = true)]
        [ItemPropertySerializable]
        public double Pinst
        {
            // The calculated-value getters round to 2 decimals, while the setters store full
            // precision; for example, 1.23456 is kept but shown as 1.23.
            get => Math.Round(_pinst, 2);
            set => _pinst = value;
        }

        private double _pcalc;
        [PropertyOrder(201)]
        [ColumnInfo(Name = "Pcalc")]
        [Property(Text = WireCommonLocalizationDictionary.PCalcW1, Category = CaeProjectLocalizationDictionary.CalculationValues, ReadOnly = true)]
        [ItemPropertySerializable]
        public double Pcalc
        {
            get => Math.Round(_pcalc, 2);
            set => _pcalc = value;
        }

        private double _qcalc;
        [ColumnInfo(Name = "Qcalc")]
        [PropertyOrder(202)]
        [Property(Text = ElsLocalizationDictionary.QCalcVar1, Category = CaeProjectLocalizationDictionary.CalculationValues, ReadOnly = true)]
        [ItemPropertySerializable]
        public double Qcalc
        {
            get => Math.Round(_qcalc, 2);
            set => _qcalc = value;
        }

        [ColumnInfo(Name = "Scalc")]
        [PropertyOrder(203)]
        [Property(Text = ElsLocalizationDictionary.SCalcVa1, Category = CaeProjectLocalizationDictionary.CalculationValues, ReadOnly = true)]
        [ItemPropertySerializable]
        public double Scalc => Math.Round(ElPowerCalculator.Sp(_pcalc, _qcalc), 2);

        private double _icalc;
        [ColumnInfo(Name = "Icalc")]
        [PropertyOrder(204)]
        [Property(Text = WireCommonLocalizationDictionary.ICalcA1, Category = CaeProjectLocalizationDictionary.CalculationValues, ReadOnly = true)]
        [ItemPropertySerializable]
        public double Icalc
        {
            get => Math.Round(_icalc, 2);
            set => _icalc = value;
        }

        private double _ki;
        [ColumnInfo(Name = "Ki")]
        [PropertyOrder(205)]
        [Property(Text = ElsLocalizationDictionary.KItest, Category = CaeProjectLocalizationDictionary.CalculationValues, ReadOnly = true)]
        [ItemPropertySerializable]
        public double Ki
        {
            get => Math.Round(_ki, 2);
            set => _ki = value;
        }
        #endregion

        /// <summary>
        /// Children are cleared before the file check, so a missing file leaves the board empty
        /// instead of keeping the old items. Each loaded item gets its tree text after it is added.
        /// </summary>
        public void Open(string path)
        {
            Children.Clear();

            var fileName = PathCombiner.Combine(path, BoardFile);
            if (!File.Exists(fileName))
                return;

            foreach (var te in TableFile.Open<TechnicalEquip>(fileName))
            {
                Children.Add(te);
                te.SetItemText();
            }
        }

        /// <summary>
        /// Only TechnicalEquip children are written, to the same combined path that Open reads.
        /// </summary>
        public void Save(string path)
        {
            var fileName = PathCombiner.Combine(path, BoardFile);
            TableFile.Save(Children.OfType<TechnicalEquip>(), fileName);
        }

        public override IEnumerable<Enum> Images
        {
            get
            {
                // Main boards, with or without a transformer, share the group image. Any other
                // value besides the slave board throws ArgumentOutOfRangeException.
                switch (InputType)
                {
                    case BoardInputType.MAIN_BOARD:
                    case BoardInputType.MAIN_BOARD_TRANSFORM:
                        return new List<Enum> { ElectricaImages.Group };
                    case BoardInputType.SLAVE_BOARD:
                        return new List<Enum> { ElectricaImages.SlaveBoard };
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        #region ContextMenu
        /// <summary>
        /// True only when every listed item can be placed. An empty list gives true.
        /// </summary>
        private bool CanEquipsSetOnPlan()
        {
            return TeList.All(e => e.CanEquipSetOnPlan());
        }

        /// <summary>
        /// Single-board menu: the command places this board's own equipment and is disabled when
        /// any of it cannot be placed.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var mii = new List<ContextMenuCommandItem>();

            mii.Add(new ContextMenuCommandItem("_setOnPlanAutomatically", CaeModelLocalizationDictionary.BoardAutomaticPreset.GetLocalizedString(), null, null)
            {
                ClickDelegate = _ => SetOnPlanAutomatically(),
                Image = Prisarix.CAE.Images.CaeOnPlanPlacement,
                Enabled = CanEquipsSetOnPlan(),
            });

            return mii;
        }

        private void SetOnPlanAutomatically()
        {
            CwPlatform.ResolveNotNull<ITechnicalEquipSetService>().SetOnPlanAutomatically(TeList);
        }

        /// <summary>
        /// Multi-selection menu: an empty selection yields no items. The enabled state comes from
        /// this board's equipment, while a click places the equipment of every selected board.
        /// </summary>
        public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
        {
            var mii = new List<ContextMenuCommandItem>();

            if (selectedObjects.Count == 0) return mii;

            mii.Add(new ContextMenuCommandItem("_setOnPlanAutomatically", CaeModelLocalizationDictionary.BoardAutomaticPreset.GetLocalizedString(), null, null)
            {
                ClickDelegate = _ => SetOnPlanAutomatically(selectedObjects),
                Image = Prisarix.CAE.Images.CaeOnPlanPlacement,
                Enabled = CanEquipsSetOnPlan(),
            });

            return mii;
        }

        /// <summary>
        /// Selected items that are not boards are ignored. The equipment of the selected boards is
        /// flattened into one list for a single service call.
        /// </summary>
        private void SetOnPlanAutomatically(IReadOnlyList<IItem> items)
        {
            var equips = items
                .OfType<TechEquipBoard>()
                .SelectMany(t => t.TeList)
                .ToList();

            CwPlatform.ResolveNotNull<ITechnicalEquipSetService>().SetOnPlanAutomatically(equips);
        }

        #endregion          
    }

}
