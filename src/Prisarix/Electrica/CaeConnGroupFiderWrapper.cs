/*
 * Exposes a CAE.CaeFider to a property grid. The editable type, earthing and phase properties
 * write straight through to the fider and call SaveMe after every assignment. The read-only
 * calculation properties read the fider's CalcResult on each get, rounding currents to two
 * decimals and joining the voltage-loss parts into one string. CreateFiderWrapper is the entry
 * point, which ConnNetTreeItem.PropertyObject uses when a tree node holds a single fider. It
 * defers to the static FiderWrapperFactory when one is assigned, so a host can substitute its own
 * wrapper type.
 */
using System;
using Prisarix.Reflection;
using JetBrains.Annotations;
using Prisarix.Studio;
using System.ComponentModel;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Kit;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Обертка фидера для отображения в конструкторе
    /// </summary>
    public class CaeConnGroupFiderWrapper :ICaeConnGroupFiderWrapper
    {
        #region поля

        /// <summary>
        ///     Фидер
        /// </summary>
        [NotNull]
        private readonly CAE.CaeFider _fider;

        /// <summary>
        ///     Фидер
        /// </summary>
        public Prisarix.ObjectLib.WireCommon.CaeFider.Model.ICaeFider CaeFider => _fider;

        #endregion

        #region конструкторы

        /// <summary>
        ///     Инициализирует новый экземпляр класса <see cref="CaeConnGroupFiderWrapper" />.
        /// </summary>
        /// <param name="fider">Фидер</param>
        /// <exception cref="System.ArgumentNullException"></exception>
		public CaeConnGroupFiderWrapper([NotNull] CAE.CaeFider fider)
        {
            // The guard runs before the field is set, so every getter and setter below can
            // dereference _fider without its own null check.
            Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));
            _fider = fider;
        }

        #endregion

        #region Имя фидера
        /// <summary>
        /// Имя фидера
        /// </summary>
        [PropertyOrder(100)]
        public string Name
        {
            // The name is read live from TitleName on each get and cannot be edited here, since
            // the property has no setter.
            get { return _fider.TitleName; }
        }

        #endregion

        #region Тип фидера

        /// <summary>
        /// PropertyOrder values 110, 123 and 125 place type, earthing and phase after the name
        /// (100) within the Parameters category.
        /// </summary>
        [PropertyOrder(110)]
        [Property(
            Text = Prisarix.PlatformLocalizationDictionary.Ds_tm_set_fid,
            Category = Prisarix.PlatformLocalizationDictionary.Parameters)]
        public ObjectLib.WireCommon.Db.DbFider.FiderTypeEnum FiderType
        {
            get { return _fider.FiderType; }

            set
            {
                _fider.FiderType = value;
                // The save follows the assignment, so what is stored is the new value; any code
                // that sets this property, not just the grid, triggers a save.
                _fider.SaveMe();
            }
        }

        #endregion

        #region Режим заземления сети

        [PropertyOrder(123)]
        [Property(
            Text = WireCommonLocalizationDictionary.Ds_tm_grounding_mode,
            Category = Prisarix.PlatformLocalizationDictionary.Parameters)]
        public EarthingModeEnum EarthingMode
        {
            get { return _fider.EarthingMode; }

            set
            {
                _fider.EarthingMode = value;
                // Same write-then-save order as FiderType: the fider is updated first, then SaveMe
                // is called.
                _fider.SaveMe();
            }
        }

        #endregion

        #region Фазность

        /// <summary>
        /// The TypeConverter controls which ElPhaseEnum values the grid offers; the setter itself
        /// accepts any value it is given.
        /// </summary>
        [PropertyOrder(125)]
        [Property(Text = WireCommonLocalizationDictionary.Ds_tm_phase_amount,
            Category = Prisarix.PlatformLocalizationDictionary.Parameters)]
        [TypeConverter(
            typeof(ObjectLib.WireCommon.Design.PhaseValValuesConverter))]
        public ElPhaseEnum PhaseVal
        {
            get { return _fider.PhaseVal; }
            set
            {
                _fider.PhaseVal = value;
                // Each phase edit is saved at once, like the other editable properties.
                _fider.SaveMe();
            }
        }

        #endregion

        #region Свойства только для просмотра


        /// <summary>
        /// Расчетный ток участка
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = WireCommonLocalizationDictionary.TraceCurrentcalc,
            Category = WireCommonLocalizationDictionary.TraceCalculationAndDiagnostics,
            Description = WireCommonLocalizationDictionary.TraceCurrentcalcDscr,
            ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
        public double CalcCurrent
        {
            // Rounding applies only to the displayed copy; CalcResult keeps full precision. For
            // example, a computed 15.678 A is shown as 15.68.
            get { return Math.Round(_fider.CalcResult.Icalc, 2); }
        }

        /// <summary>
        /// Пусковой ток трассы
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = WireCommonLocalizationDictionary.TraceStartingcurrent,
            Category = WireCommonLocalizationDictionary.TraceCalculationAndDiagnostics,
            Description = WireCommonLocalizationDictionary.TraceStartingcurrentDscr,
            ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
        [DynamicPropertyFilter(typeof(ObjectLib.WireCommon.CaeFider.ViewModel.PropertyVisible.PropertyVisible.IstartGreaterICalc))]
        public double StartCurrent
        {
            // The DynamicPropertyFilter type decides at runtime whether this row is shown; the
            // getter always returns the rounded value.
            get { return Math.Round(_fider.CalcResult.Istart, 2); }
        }

        /// <summary>
        /// 1 фазный ток КЗ в минимальной точке трассы
        /// </summary>
        [PropertyOrder(102)]
        [Property(Text = WireCommonLocalizationDictionary.TraceKzminCurrent,
            Category = WireCommonLocalizationDictionary.TraceCalculationAndDiagnostics,
            Description = WireCommonLocalizationDictionary.TraceKzminCurrentDscr,
            ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
        public double KzCurrentMin
        {
            // Reads through CalcResult.KzResult.Ikz_min_1 with no intermediate checks, so it
            // relies on the short-circuit result being populated.
            get { return Math.Round(_fider.CalcResult.KzResult.Ikz_min_1.Ikz, 2); }
        }

        /// <summary>
        /// 1 фазный ток КЗ в максимальной точке трассы
        /// </summary>
        [PropertyOrder(103)]
        [Property(Text = WireCommonLocalizationDictionary.TraceKzmax1fCurrent,
            Category = WireCommonLocalizationDictionary.TraceCalculationAndDiagnostics,
            Description = WireCommonLocalizationDictionary.TraceKzmax1fCurrentDscr,
            ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
        [DynamicPropertyFilter(typeof(ObjectLib.WireCommon.CaeFider.ViewModel.PropertyVisible.PropertyVisible.PhaseCountOne))]
        public double KzCurrentMax1f
        {
            // Shares order 103 with KzCurrentMax3f; each carries a different phase-count filter
            // type.
            get { return Math.Round(_fider.CalcResult.KzResult.Ikz_max_1.Ikz, 2); }
        }

        /// <summary>
        /// 3 фазный ток КЗ в максимальной точке трассы
        /// </summary>
        [PropertyOrder(103)]
        [Property(Text = WireCommonLocalizationDictionary.TraceKzmax3fCurrent,
            Category = WireCommonLocalizationDictionary.TraceCalculationAndDiagnostics,
            Description = WireCommonLocalizationDictionary.TraceKzmax3fCurrentDscr,
            ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
        [DynamicPropertyFilter(typeof(ObjectLib.WireCommon.CaeFider.ViewModel.PropertyVisible.PropertyVisible.PhaseCountThree))]
        public double KzCurrentMax3f
        {
            // Three-phase maximum fault current, read from Ikz_max_3 and rounded to two decimals
            // like the single-phase value.
            get { return Math.Round(_fider.CalcResult.KzResult.Ikz_max_3.Ikz, 2); }
        }

        /// <summary>
        /// Ударный ток короткого замыкания
        /// </summary>
        [PropertyOrder(104)]
        [Property(Text = WireCommonLocalizationDictionary.TraceShockCurrent,
            Category = WireCommonLocalizationDictionary.TraceCalculationAndDiagnostics,
            Description = WireCommonLocalizationDictionary.TraceShockCurrentDscr,
            ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
        public double ShockCurrent
        {
            // Peak (shock) short-circuit current, also rounded to two decimals and read-only.
            get { return Math.Round(_fider.CalcResult.KzResult.Ishock, 2); }
        }

        /// <summary>
        /// Потери напряжения в Линии
        /// выражение, строка
        /// </summary>
        [PropertyOrder(112)]
        [Property(Text = WireCommonLocalizationDictionary.TraceDeltaUup,
            Category = WireCommonLocalizationDictionary.TraceCalculationAndDiagnostics,
            Description = WireCommonLocalizationDictionary.TraceDeltaUupDscr,
            ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
        public string DeltaUup
        {
            get
            {
                // Concatenates the total loss with its upstream and feeder parts. For example,
                // values 3.2, 1.2 and 2.0 give "3.2 = 1.2 + 2.0". A null part becomes empty text
                // under string concatenation rather than failing.
                return _fider.CalcResult.DeltaUPrp + " = " + _fider.CalcResult.UpperDeltaUPrp + " + " + _fider.CalcResult.FiderDeltaUPrp;
            }
        }

        /// <summary>
        /// Ток утечки
        /// </summary>
        [PropertyOrder(115)]
        [Property(Text = WireCommonLocalizationDictionary.LeakI,
            Category = WireCommonLocalizationDictionary.TraceCalculationAndDiagnostics,
            Description = WireCommonLocalizationDictionary.LeakIDscr,
            ReadOnly = true, ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
        public string LeakI => _fider.CalcResult.LeakIStr;

        #endregion

        /// <summary>
        /// Создает обертку фидера
        /// </summary>
        /// <param name="fider">фидер</param>
        /// <returns></returns>
        public static CaeConnGroupFiderWrapper CreateFiderWrapper(CAE.CaeFider fider)
        {
            // A registered factory fully replaces default construction, and its result is returned
            // unchanged, including a null.
            if (FiderWrapperFactory != null)
            {
                return FiderWrapperFactory.CreateFiderWrapper(fider);
            }
            // The default path goes through the constructor, whose guard rejects a null fider.
            return new CaeConnGroupFiderWrapper(fider);
        }

        /// <summary>
        /// Static and shared by every caller. Assigning null restores the default constructor path
        /// in CreateFiderWrapper.
        /// </summary>
        public static IEtFiderWrapperFactory FiderWrapperFactory { get; set; }
    }
}
