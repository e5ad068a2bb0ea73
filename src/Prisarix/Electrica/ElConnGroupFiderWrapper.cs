/*
 * Presents one ElFider to the rect property panel as rows: the fider's filling and devices, the
 * devices' ratings, a few editable settings and the results of the calculation checks. Each row's
 * DynamicPropertyFilter type decides whether it is shown, while PropertyOrder and Category place
 * it, so rows in different categories, or rows that are alternatives, can share one order number.
 * Editable rows write to the fider and call SaveMe in the same setter, and their drop-down choices
 * come from the nested converters, which read value lists off the fider. Check rows build a new
 * ElCalcChecker on every read. The constructor subscribes to the fider's changes through a weak
 * event manager, ReceiveWeakEvent passes them on as this wrapper's PropertyChanged, and most
 * IRectPropertyItem members hand tree and drag-and-drop work to the fider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE;
using Prisarix.Common.Extensions;
using Prisarix.Electrica.Calc.CalcChecks;
using Prisarix.Electrica.Calc.CalcChecks.Checks;
using Prisarix.Electrica.ElAppAddIn;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment;
using Prisarix.ObjectLib.ESN.Equipment.Fiders;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using Prisarix.Studio;
using JetBrains.Annotations;
using Prisarix.Electrica.Calc.Localization;
using static Prisarix.Electrica.ElAppAddIn.PropertyVisible.PropertyVisible;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Electrica.ElAppAddIn.PropertyVisible;

namespace Prisarix.Electrica
{
    /// <summary>
    /// The constructor passes its ElFider to the CaeConnGroupFiderWrapper base, and every member
    /// here reads it back through CaeFider, or through EsnFider when the ElFider type is needed.
    /// The wrapper keeps only two flags of its own, the rect panel's page and expansion state.
    /// </summary>
    [RectPropertyGridMenuProvider(typeof(ElFiderWrRectMenu))]
    [ShowTabOnRectControl]
    public sealed class ElConnGroupFiderWrapper : CaeConnGroupFiderWrapper, IRectPropertyItem, INotifyPropertyChanged, ICwWeakEventListener,
        ElAppAddIn.IElConnGroupFiderWrapper, ElAppAddIn.IEsnFiderProvider
    {
        /// <summary>
        /// Supplies the drop-down list of allowed values for a double property by reading the list
        /// live from the wrapper's fider. The other nested converters differ only in which fider
        /// list they return.
        /// </summary>
        private class AutInstCurrentValuesConverter : ValueListConverter<ElConnGroupFiderWrapper, double>
        {
            /// <summary>
            /// The wrapper is passed in by the converter base, and the list is taken from its fider
            /// at the time of the call. This method makes no copy, and it goes through EsnFider, so
            /// it throws when the base fider is not an ElFider.
            /// </summary>
            protected override System.Collections.Generic.List<double> GetValues(ElConnGroupFiderWrapper wrapper)
            {
                return wrapper.EsnFider.InstCurrentValues;
            }
        }

        /// <summary>
        /// Supplies the drop-down choices for AutReleaseCurrent, the editable Im row.
        /// </summary>
        private class AutReleaseCurrentValuesConverter : ValueListConverter<ElConnGroupFiderWrapper, double>
        {
            /// <summary>
            /// This is the same lookup as in the other converters, but it reads the fider's
            /// ReleaseCurrentValues list.
            /// </summary>
            protected override System.Collections.Generic.List<double> GetValues(ElConnGroupFiderWrapper wrapper)
            {
                return wrapper.EsnFider.ReleaseCurrentValues;
            }
        }

        /// <summary>
        /// Supplies the choices for the multiplicity coefficient K, which the
        /// AutMultiplicityAutomatCoef row shows.
        /// </summary>
        private class AutMultiplicityAutomatCoefValuesConverter : ValueListConverter<ElConnGroupFiderWrapper, double>
        {
            protected override System.Collections.Generic.List<double> GetValues(ElConnGroupFiderWrapper wrapper)
            {
                return wrapper.EsnFider.MultiplicityAutomatCoefValues;
            }
        }

        /// <summary>
        /// Supplies the leakage-current choices for the automat's row, AutInstUzoCurrent.
        /// </summary>
        private class AutInstUzoCurrentValuesConverter : ValueListConverter<ElConnGroupFiderWrapper, double>
        {
            protected override System.Collections.Generic.List<double> GetValues(ElConnGroupFiderWrapper wrapper)
            {
                return wrapper.EsnFider.InstUzoCurrentValues;
            }
        }

        /// <summary>
        /// Returns the same InstCurrentValues list as AutInstCurrentValuesConverter, because the
        /// fuse and the automat share the InstCurrent setting.
        /// </summary>
        private class FuseInstCurrentValuesConverter : ValueListConverter<ElConnGroupFiderWrapper, double>
        {
            /// <summary>
            /// The list comes from the same fider member as the automat converter, so the fuse row
            /// and the automat row offer identical choices.
            /// </summary>
            protected override System.Collections.Generic.List<double> GetValues(ElConnGroupFiderWrapper wrapper)
            {
                return wrapper.EsnFider.InstCurrentValues;
            }
        }

        /// <summary>
        /// Returns the same InstUzoCurrentValues list as AutInstUzoCurrentValuesConverter.
        /// </summary>
        private class UzoInstUzoCurrentValuesConverter : ValueListConverter<ElConnGroupFiderWrapper, double>
        {
            /// <summary>
            /// The UZO row and the automat's leakage row therefore show one list.
            /// </summary>
            protected override System.Collections.Generic.List<double> GetValues(ElConnGroupFiderWrapper wrapper)
            {
                return wrapper.EsnFider.InstUzoCurrentValues;
            }
        }

        /// <summary>
        /// The parameter type allows only an ElFider in here. The EsnFider accessor still casts
        /// CaeFider and does not rely on this constructor.
        /// </summary>
        public ElConnGroupFiderWrapper(ElFider fider) :
            base(fider)
        {
            // Subscribes through the weak event manager with an empty property name, so every
            // change on the fider reaches ReceiveWeakEvent. The subscription is weak, which lets
            // the wrapper be collected without an explicit unsubscribe.
            CwPropertyChangedEventManager.AddListener(fider, this, string.Empty);
        }

        #region Db properties

        /// <summary>
        /// This row has no DynamicPropertyFilter, so it is not hidden by the kind of filling the
        /// way the device rows after it are. The getter has no setter, so the panel shows the
        /// filling as read-only here.
        /// </summary>
        [PropertyOrder(300)]
        [Property(Text = ElsLocalizationDictionary.FiderFilling, Category = ElsLocalizationDictionary.FiderFilling)]
        public ElFiderFillingEnum FiderFillingDwgPrp => EsnFider.FiderFilling;

        /// <summary>
        /// Each device row exposes the device object returned by the fider and has no setter. The
        /// EditorType names the editor the panel opens for that object, and the filter hides the
        /// row when the check in FiderWrapperIsSafeAutomat does not pass.
        /// </summary>
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeAutomat))]
        [PropertyOrder(301)]
        [Property(Text = ElsLocalizationDictionary.SafeAutomat, Category = ElsLocalizationDictionary.FiderFilling, EditorType = typeof(UgoPropertyObjectNotFilteredEditor))]
        public IElAutomat SafeAutomat => EsnFider.SafeAutomat;
        /// <summary>
        /// Order 303 is listed after 302 in the file; the panel sorts rows by PropertyOrder, not by
        /// their position in the file.
        /// </summary>
        [DynamicPropertyFilter(typeof(ElConnGroupFiderWrapperIsSafeFuse))]
        [PropertyOrder(303)]
        [Property(Text = ElsLocalizationDictionary.SafeFuse, Category = ElsLocalizationDictionary.FiderFilling, EditorType = typeof(UgoPropertyObjectNotFilteredEditor))]
        public ElSafeDevice SafeFuse => EsnFider.SafeFuse;

        /// <summary>
        /// Knife switch rows sit at order 302, between the automat at 301 and the fuse at 303.
        /// </summary>
        [DynamicPropertyFilter(typeof(ElConnGroupFiderWrapperIsKnifeSwitch))]
        [PropertyOrder(302)]
        [Property(Text = ElsLocalizationDictionary.KnifeSwitch, Category = ElsLocalizationDictionary.FiderFilling, EditorType = typeof(UgoPropertyObjectNotFilteredEditor))]
        public ElKnifeSwitch KnifeSwitch => EsnFider.KnifeSwitch;

        /// <summary>
        /// A hidden, read-only property. It is not shown in the panel but remains visible to code
        /// that enumerates the wrapper's properties.
        /// </summary>
        [Property(Text = "IsKnifeSwitchDwgProp", Category = ElsLocalizationDictionary.FiderFilling, Visible = false, ReadOnly = true)]
        public bool IsKnifeSwitchDwgProp => EsnFider.IsKnifeSwitch;

        /// <summary>
        /// Order 305 is used by none of the device rows, so the Uzo row at 306 comes directly after
        /// the starter.
        /// </summary>
        [DynamicPropertyFilter(typeof(FiderWrapperIsStarter))]
        [PropertyOrder(304)]
        [Property(Text = ElsLocalizationDictionary.Starter, Category = ElsLocalizationDictionary.FiderFilling, EditorType = typeof(UgoPropertyObjectNotFilteredEditor))]
        public ElStarter Starter => EsnFider.Starter;
        
        /// <summary>
        /// The UZO device row. Its rating and leakage rows further down use the same
        /// FiderWrapperIsUzo filter.
        /// </summary>
        [DynamicPropertyFilter(typeof(FiderWrapperIsUzo))]
        [PropertyOrder(306)]
        [Property(Text = ElsLocalizationDictionary.Uzo, Category = ElsLocalizationDictionary.FiderFilling, EditorType = typeof(UgoPropertyObjectNotFilteredEditor))]
        public ElUzo Uzo => EsnFider.Uzo;

        /// <summary>
        /// The frequency transformer row is the last device row at 307. Its only rating row is Pn.
        /// </summary>
        [DynamicPropertyFilter(typeof(FiderWrapperIsFrequenceTransformer))]
        [PropertyOrder(307)]
        [Property(Text = ElsLocalizationDictionary.FrequenceTransformer, Category = ElsLocalizationDictionary.FiderFilling, EditorType = typeof(UgoPropertyObjectNotFilteredEditor))]
        public ElFrequenceTransformer FrequenceTransformer => EsnFider.FrequenceTransformer;

        #endregion

        #region PropertyParameters

        /// <summary>
        /// The getter dereferences SafeAutomat and its Db with no null check, and it carries the
        /// same filter as the SafeAutomat row. The nominal current is turned into a string by
        /// DoubleParser.ToString, so this row shows text rather than a number.
        /// </summary>
        [PropertyOrder(500)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeAutomat))]
        [Property(Text = ElectricaCoreLocalizationDictionary.In_А, Category = ElectricaCoreLocalizationDictionary.ПараметрыАвтоматическогоВыключателя, Description = ElectricaCoreLocalizationDictionary.In_НоминальныйТокАвтоматическогоВыключателя_А, ReadOnly = true)]
        public string AutIn => DoubleParser.ToString(EsnFider.SafeAutomat.Db.NominalCur, null);
        /// <summary>
        /// This row is shown only under SafeAutomatDbIsHeatR, a narrower filter than the other
        /// automat rows use. Its drop-down comes from AutInstCurrentValuesConverter, which reads
        /// InstCurrentValues.
        /// </summary>
        [PropertyOrder(501)]
        [DynamicPropertyFilter(typeof(SafeAutomatDbIsHeatR))]
        [Property(Text = "Ir, A", Category = ElectricaCoreLocalizationDictionary.ПараметрыАвтоматическогоВыключателя, Description = ElectricaCoreLocalizationDictionary.Ir_ТокУставкиТепловогоРасцепителя_А)]
        [TypeConverter(typeof(AutInstCurrentValuesConverter))]
        public double AutInstCurrent
        {
            // The getter reads the fider's field directly, so it shows whatever value the fuse row
            // last stored.
            get { return EsnFider.InstCurrent; }
            // The value is stored on the fider and then persisted at once with SaveMe, so every
            // pick in the panel is written straight away. FuseInstCurrent writes the same
            // InstCurrent field, so the automat and fuse rows share one setting.
            set
            {
                EsnFider.InstCurrent = value;
                EsnFider.SaveMe();
            }
        }
        /// <summary>
        /// This is the editable form of Im. AutUnlinkCurrent is the read-only form at the same
        /// order in the same category.
        /// </summary>
        [PropertyOrder(502)]
        [DynamicPropertyFilter(typeof(IsAutReleaseCurrent))]
        [Property(Text = "Im, A", Category = ElectricaCoreLocalizationDictionary.ПараметрыАвтоматическогоВыключателя, Description = ElectricaCoreLocalizationDictionary.Im_ТокСрабатыванияЭлектро_магнитногоРасцепителя_А)]
        [TypeConverter(typeof(AutReleaseCurrentValuesConverter))]
        public double AutReleaseCurrent
        {
            // Reads ReleaseCurrent. The read-only twin reads UnlinkCurrent instead.
            get { return EsnFider.ReleaseCurrent; }
            set
            {
                // The new setting is persisted immediately. The drop-down values come from the
                // fider's ReleaseCurrentValues list through AutReleaseCurrentValuesConverter.
                EsnFider.ReleaseCurrent = value;
                EsnFider.SaveMe();
            }
        }
        /// <summary>
        /// Shares order 502 and the text "Im, A" with AutReleaseCurrent. The IsAutReleaseCurrent
        /// and IsAutUnlinkCurrent filters decide which of the two rows is shown: this read-only one
        /// or the editable one.
        /// </summary>
        [PropertyOrder(502)]
        [DynamicPropertyFilter(typeof(IsAutUnlinkCurrent))]
        [Property(Text = "Im, A", Category = ElectricaCoreLocalizationDictionary.ПараметрыАвтоматическогоВыключателя, Description = ElectricaCoreLocalizationDictionary.Im_ТокСрабатыванияЭлектро_магнитногоРасцепителя_А, ReadOnly = true)]
        public double AutUnlinkCurrent => EsnFider.UnlinkCurrent;

        /// <summary>
        /// The K row uses HasCurrentReleaseScaleIsByMultiplicity as its filter. Its getter and
        /// setter follow the same read, write and SaveMe pattern as the current settings above.
        /// </summary>
        [PropertyOrder(503)]
        [DynamicPropertyFilter(typeof(HasCurrentReleaseScaleIsByMultiplicity))]
        [Property(Text = "K", Category = ElectricaCoreLocalizationDictionary.ПараметрыАвтоматическогоВыключателя, Description = ElectricaCoreLocalizationDictionary.K_КратностьУставкиЭлектро_магнитногоРасцепителяКУставкеТепловогоРасцепителя_О_е_)]
        [TypeConverter(typeof(AutMultiplicityAutomatCoefValuesConverter))]
        public double AutMultiplicityAutomatCoef
        {
            // Reads the stored coefficient. The setter below writes the same field and saves it.
            get { return EsnFider.MultiplicityAutomatCoef; }
            set
            {
                // The new coefficient is persisted immediately. Its drop-down choices come from
                // MultiplicityAutomatCoefValues.
                EsnFider.MultiplicityAutomatCoef = value;
                EsnFider.SaveMe();
            }
        }
        /// <summary>
        /// Unlike the In rows, this returns a raw double rather than a formatted string. FuseIcs
        /// reads the same MaxSafeElementCommutation value.
        /// </summary>
        [PropertyOrder(504)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeAutomat))]
        [Property(Text = ElectricaCalcLocalizationDictionary.Ics, Category = ElectricaCoreLocalizationDictionary.ПараметрыАвтоматическогоВыключателя, Description = ElectricaCoreLocalizationDictionary.Ics_ТокПредельнойКоммутационнойСпособности_КА, ReadOnly = true)]
        public double AutIcs => EsnFider.MaxSafeElementCommutation;
        /// <summary>
        /// DynSafeResistance is also the source for SwitchIcm and UzdpIcm, which format it as a
        /// string rather than returning the double.
        /// </summary>
        [PropertyOrder(505)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeAutomat))]
        [Property(Text = ElectricaCoreLocalizationDictionary.Icm_КА, Category = ElectricaCoreLocalizationDictionary.ПараметрыАвтоматическогоВыключателя, Description = ElectricaCoreLocalizationDictionary.Icm_ТокЭлектродинамическойСтойкости_КА, ReadOnly = true)]
        public double AutIcm => EsnFider.DynSafeResistance;

        /// <summary>
        /// Order 506 is not used, so this leakage row comes straight after Icm at 505. The row is
        /// shown under IsAutInstUzoCurrent.
        /// </summary>
        [PropertyOrder(507)]
        [DynamicPropertyFilter(typeof(IsAutInstUzoCurrent))]
        [Property(Text = ElectricaCoreLocalizationDictionary.I__МА, Category = ElectricaCoreLocalizationDictionary.ПараметрыАвтоматическогоВыключателя, Description = ElectricaCoreLocalizationDictionary.I__УставкаПоДифференциальномуТокуУтечки_МA)]
        [TypeConverter(typeof(AutInstUzoCurrentValuesConverter))]
        public double AutInstUzoCurrent
        {
            // Reads the value that UzoInstUzoCurrent also reads and writes.
            get { return EsnFider.InstUzoCurrent; }
            set
            {
                // Writes the same InstUzoCurrent field as UzoInstUzoCurrent, so the automat and
                // UZO leakage settings are one value on the fider.
                EsnFider.InstUzoCurrent = value;
                EsnFider.SaveMe();
            }
        }

        /// <summary>
        /// The explicit cast to DbElKnifeSwitchBase throws InvalidCastException if the knife
        /// switch's Db is of another type. The rest of the value path matches the other In rows.
        /// </summary>
        [PropertyOrder(500)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsKnifeSwitch))]
        [Property(Text = ElectricaCoreLocalizationDictionary.In_А, Category = ElectricaCoreLocalizationDictionary.ПараметрыРубильника, Description = ElectricaCoreLocalizationDictionary.In_НоминальныйТокРубильника_А, ReadOnly = true)]
        public string SwitchIn => DoubleParser.ToString(((DbElKnifeSwitchBase) EsnFider.KnifeSwitch.Db).DbNominalCur, null);
        /// <summary>
        /// The knife switch's Icm comes from the fider's DynSafeResistance, not from the switch's
        /// Db.
        /// </summary>
        [PropertyOrder(501)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsKnifeSwitch))]
        [Property(Text = ElectricaCoreLocalizationDictionary.Icm_А, Category = ElectricaCoreLocalizationDictionary.ПараметрыРубильника, Description = ElectricaCoreLocalizationDictionary.Icm_ТокЭлектродинамическойСтойкости_КА, ReadOnly = true)]
        public string SwitchIcm => DoubleParser.ToString(EsnFider.DynSafeResistance, null);

        /// <summary>
        /// The Uzdp's Db is cast to the same DbElKnifeSwitchBase type as the knife switch, so both
        /// read DbNominalCur through that class.
        /// </summary>
        [PropertyOrder(500)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsUzdp))]
        [Property(Text = ElectricaCoreLocalizationDictionary.In_А, Category = ElectricaCoreLocalizationDictionary.ПараметрыУЗДП, Description = ElectricaCoreLocalizationDictionary.In_НоминальныйТокУЗДП_А, ReadOnly = true)]
        public string UzdpIn => DoubleParser.ToString(((DbElKnifeSwitchBase) EsnFider.Uzdp.Db).DbNominalCur, null);
        /// <summary>
        /// Same source as SwitchIcm and AutIcm, shown here under the UZDP category.
        /// </summary>
        [PropertyOrder(501)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsUzdp))]
        [Property(Text = ElectricaCoreLocalizationDictionary.Icm_А, Category = ElectricaCoreLocalizationDictionary.ПараметрыУЗДП, Description = ElectricaCoreLocalizationDictionary.Icm_ТокЭлектродинамическойСтойкости_КА, ReadOnly = true)]
        public string UzdpIcm => DoubleParser.ToString(EsnFider.DynSafeResistance, null);


        /// <summary>
        /// The fuse reads NominalCur from its Db, the same member name the automat row uses. The
        /// starter and UZO rows read DbNominalCur instead.
        /// </summary>
        [PropertyOrder(500)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsFuse))]
        [Property(Text = ElectricaCoreLocalizationDictionary.In_А, Category = ElectricaCoreLocalizationDictionary.ПараметрыПредохранителя, Description = ElectricaCoreLocalizationDictionary.In_НоминальныйТокПредохранителя_А, ReadOnly = true)]
        public string FuseIn => DoubleParser.ToString(EsnFider.SafeFuse.Db.NominalCur, null);
        /// <summary>
        /// Fuse Ir row. Its choices come from FuseInstCurrentValuesConverter, which returns the
        /// same list as the automat's Ir.
        /// </summary>
        [PropertyOrder(501)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsFuse))]
        [Property(Text = "Ir, A", Category = ElectricaCoreLocalizationDictionary.ПараметрыПредохранителя, Description = ElectricaCoreLocalizationDictionary.Ir_ТокПлавкойВставки_А)]
        [TypeConverter(typeof(FuseInstCurrentValuesConverter))]
        public double FuseInstCurrent
        {
            // Reads the same InstCurrent that AutInstCurrent reads.
            get { return EsnFider.InstCurrent; }
            set
            {
                // Writes the same InstCurrent field as AutInstCurrent, then persists it.
                EsnFider.InstCurrent = value;
                EsnFider.SaveMe();
            }
        }
        /// <summary>
        /// Shares MaxSafeElementCommutation with AutIcs, placed under the fuse category at order
        /// 502.
        /// </summary>
        [PropertyOrder(502)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsFuse))]
        [Property(Text = ElectricaCalcLocalizationDictionary.Ics, Category = ElectricaCoreLocalizationDictionary.ПараметрыПредохранителя, Description = ElectricaCoreLocalizationDictionary.Ics_ТокПредельнойКоммутационнойСпособности_КА, ReadOnly = true)]
        public double FuseIcs => EsnFider.MaxSafeElementCommutation;

        /// <summary>
        /// The UZO's nominal current comes from Uzo.Db.DbNominalCur, with no cast, unlike the knife
        /// switch and UZDP rows.
        /// </summary>
        [PropertyOrder(500)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsUzo))]
        [Property(Text = ElectricaCoreLocalizationDictionary.In_А, Category = ElectricaCoreLocalizationDictionary.ПараметрыУЗО, Description = ElectricaCoreLocalizationDictionary.In_НоминальныйТокУЗО_А, ReadOnly = true)]
        public string UzoIn => DoubleParser.ToString(EsnFider.Uzo.Db.DbNominalCur, null);
        /// <summary>
        /// The UZO's editable leakage setting. It shares the field and the value list with the
        /// automat's leakage row.
        /// </summary>
        [PropertyOrder(501)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsUzo))]
        [Property(Text = ElectricaCoreLocalizationDictionary.I__МА, Category = ElectricaCoreLocalizationDictionary.ПараметрыУЗО, Description = ElectricaCoreLocalizationDictionary.I__УставкаПоДифференциальномуТокуУтечки_МA)]
        [TypeConverter(typeof(UzoInstUzoCurrentValuesConverter))]
        public double UzoInstUzoCurrent
        {
            // Reads the shared InstUzoCurrent value.
            get { return EsnFider.InstUzoCurrent; }
            set
            {
                // Writes the same InstUzoCurrent field as AutInstUzoCurrent, then persists it.
                EsnFider.InstUzoCurrent = value;
                EsnFider.SaveMe();
            }
        }

        /// <summary>
        /// Each starter row dereferences Starter.Db without a check and relies on
        /// FiderWrapperIsStarter to be shown.
        /// </summary>
        [PropertyOrder(500)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsStarter))]
        [Property(Text = ElectricaCoreLocalizationDictionary.In_А, Category = ElectricaCoreLocalizationDictionary.ПараметрыПускателя, Description = ElectricaCoreLocalizationDictionary.In_НоминальныйТокРубильника_А, ReadOnly = true)]
        public string StarterIn => DoubleParser.ToString(EsnFider.Starter.Db.DbNominalCur, null);
        /// <summary>
        /// Formats the starter's HightBoundFaultCurrent as text.
        /// </summary>
        [PropertyOrder(501)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsStarter))]
        [Property(Text = ElectricaCalcLocalizationDictionary.Imax, Category = ElectricaCoreLocalizationDictionary.ПараметрыПускателя, Description = ElectricaCoreLocalizationDictionary.Imax_ВерхняяГраницаДиапазонаНесрабатывания_А, ReadOnly = true)]
        public string StarterMax => DoubleParser.ToString(EsnFider.Starter.Db.HightBoundFaultCurrent, null);
        /// <summary>
        /// Formats LowBoundFaultCurrent. Order 502 places it after the upper bound row.
        /// </summary>
        [PropertyOrder(502)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsStarter))]
        [Property(Text = ElectricaCalcLocalizationDictionary.Imin, Category = ElectricaCoreLocalizationDictionary.ПараметрыПускателя, Description = ElectricaCoreLocalizationDictionary.Imax_НижняяГраницаДиапазонаНесрабатывания_А, ReadOnly = true)]
        public string StarterMin => DoubleParser.ToString(EsnFider.Starter.Db.LowBoundFaultCurrent, null);

        /// <summary>
        /// The only frequency transformer rating. It formats the Db's DbPower as text.
        /// </summary>
        [PropertyOrder(500)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsFrequenceTransformer))]
        [Property(Text = ElectricaCoreLocalizationDictionary.Pn_КВт, Category = ElectricaCoreLocalizationDictionary.ПараметрыЧастотногоПреобразователя, Description = ElectricaCoreLocalizationDictionary.Pn_НоминальнаяМощностьЧастотногоПреобразователя_КВт, ReadOnly = true)]
        public string Pn => DoubleParser.ToString(EsnFider.FrequenceTransformer.Db.DbPower, null);

        #endregion

        #region CheckParameters

        /// <summary>
        /// Order 599 puts the nominal current check above the automat checks at 600 to 605. Every
        /// read creates a new ElCalcChecker for the fider and asks it for the AUTOMAT case, so no
        /// result is kept between reads.
        /// </summary>
        [PropertyOrder(599)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeAutomat))]
        [Property(Text = ElectricaCalcLocalizationDictionary.CurrentStateCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиАвтоматическогоВыключателя, ReadOnly = true)]
        public ElNominalCurrentCheck AutNominalCurrentCheck => new ElCalcChecker(EsnFider).GetNominalCurrentCheck(ElFiderFillingEnum.AUTOMAT);

        /// <summary>
        /// Each check row passes a filling value to ElCalcChecker. That value picks which device's
        /// check is returned, so the same method serves the automat, the fuse and the others.
        /// </summary>
        [PropertyOrder(600)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeAutomatAndIsAutCurrentCheck))]
        [Property(Text = ElectricaCalcLocalizationDictionary.HeatReleaseCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиАвтоматическогоВыключателя, ReadOnly = true)]
        public ElCurrentCheck AutCurrentCheck => new ElCalcChecker(EsnFider).GetCurrentCheck(ElFiderFillingEnum.AUTOMAT);

        /// <summary>
        /// This row is shown only when its combined filter passes. The check is rebuilt on each
        /// read, like the others.
        /// </summary>
        [PropertyOrder(601)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeFiderWrapperIsAutomatAndIsAutStartCurrentCheck))]
        [Property(Text = ElectricaCalcLocalizationDictionary.ElReleaseCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиАвтоматическогоВыключателя, ReadOnly = true)]
        public ElStartCurrentCheck AutStartCurrentCheck => new ElCalcChecker(EsnFider).GetStartCurrentCheck(ElFiderFillingEnum.AUTOMAT);

        /// <summary>
        /// For a fider whose FiderType is Transformer, the row returns null and builds no checker
        /// at all. Every other type runs the automat's minimum short-circuit check.
        /// </summary>
        [PropertyOrder(602)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeAutomatAndIsAutMinKzCheck))]
        [Property(Text = ElectricaCoreLocalizationDictionary.Im_IкзMin, Category = ElectricaCoreLocalizationDictionary.ПроверкиАвтоматическогоВыключателя, ReadOnly = true)]
        public ElMinKzCheck AutMinKzCheck => EsnFider.FiderType == FiderTypeEnum.Transformer
            ? null
            : new ElCalcChecker(EsnFider).GetMinKzCheck(ElFiderFillingEnum.AUTOMAT);

        /// <summary>
        /// Same Transformer rule as the minimum check: such a fider gets null, and any other gets
        /// the maximum short-circuit check.
        /// </summary>
        [PropertyOrder(603)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeAutomatAndIsAutMaxKzCheck))]
        [Property(Text = ElectricaCalcLocalizationDictionary.IMax, Category = ElectricaCoreLocalizationDictionary.ПроверкиАвтоматическогоВыключателя, ReadOnly = true)]
        public ElMaxKzCheck AutMaxKzCheck => EsnFider.FiderType == FiderTypeEnum.Transformer
            ? null
            : new ElCalcChecker(EsnFider).GetMaxKzCheck(ElFiderFillingEnum.AUTOMAT);

        /// <summary>
        /// Transformer fiders get null here too. The knife switch and UZDP rows below call
        /// GetDynResCheck without this guard.
        /// </summary>
        [PropertyOrder(604)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeAutomatAndIsAutDynResCheck))]
        [Property(Text = ElectricaCalcLocalizationDictionary.DynResistCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиАвтоматическогоВыключателя, ReadOnly = true)]
        public ElDynResistanceOfAutomatCheck AutDynResCheck => EsnFider.FiderType == FiderTypeEnum.Transformer
            ? null
            : new ElCalcChecker(EsnFider).GetDynResCheck(ElFiderFillingEnum.AUTOMAT);

        /// <summary>
        /// Leakage current check for the automat. It returns null for a Transformer fider.
        /// </summary>
        [PropertyOrder(605)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsSafeAutomatAndIsAutLeakICheck))]
        [Property(Text = ElectricaCoreLocalizationDictionary.I__3_Iутечки, Category = ElectricaCoreLocalizationDictionary.ПроверкиАвтоматическогоВыключателя, ReadOnly = true)]
        public ElLeakICheck AutLeakICheck => EsnFider.FiderType == FiderTypeEnum.Transformer
            ? null
            : new ElCalcChecker(EsnFider).GetLeakICheck(ElFiderFillingEnum.AUTOMAT);

        /// <summary>
        /// The knife switch checks pass KNIFE_AUTOMAT, and their filter is
        /// FiderWrapperIsKnifeSwitch.
        /// </summary>
        [PropertyOrder(600)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsKnifeSwitch))]
        [Property(Text = ElectricaCalcLocalizationDictionary.CurrentStateCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиРубильника, ReadOnly = true)]
        public ElNominalCurrentCheck SwitchNominalCurrentCheck => new ElCalcChecker(EsnFider).GetNominalCurrentCheck(ElFiderFillingEnum.KNIFE_AUTOMAT);
        /// <summary>
        /// The knife switch's dynamic resistance check has no Transformer guard, unlike
        /// AutDynResCheck.
        /// </summary>
        [PropertyOrder(601)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsKnifeSwitch))]
        [Property(Text = ElectricaCalcLocalizationDictionary.DynResistCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиРубильника, ReadOnly = true)]
        public ElDynResistanceOfAutomatCheck SwitchDynResCheck => new ElCalcChecker(EsnFider).GetDynResCheck(ElFiderFillingEnum.KNIFE_AUTOMAT);

        /// <summary>
        /// The UZDP checks pass UZDP and are shown under FiderWrapperIsUzdp.
        /// </summary>
        [PropertyOrder(600)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsUzdp))]
        [Property(Text = ElectricaCalcLocalizationDictionary.CurrentStateCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиУЗДП, ReadOnly = true)]
        public ElNominalCurrentCheck UzdpNominalCurrentCheck => new ElCalcChecker(EsnFider).GetNominalCurrentCheck(ElFiderFillingEnum.UZDP);
        /// <summary>
        /// Same GetDynResCheck as the switch, with the UZDP filling.
        /// </summary>
        [PropertyOrder(601)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsUzdp))]
        [Property(Text = ElectricaCalcLocalizationDictionary.DynResistCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиУЗДП, ReadOnly = true)]
        public ElDynResistanceOfAutomatCheck UzdpDynResCheck => new ElCalcChecker(EsnFider).GetDynResCheck(ElFiderFillingEnum.UZDP);

        /// <summary>
        /// The fuse checks are the heating check at 600 and the maximum short-circuit check at 603.
        /// </summary>
        [PropertyOrder(600)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsFuse))]
        [Property(Text = ElectricaCalcLocalizationDictionary.HeatReleaseCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиПредохранителя, ReadOnly = true)]
        public ElCurrentCheck FuseCurrentCheck => new ElCalcChecker(EsnFider).GetCurrentCheck(ElFiderFillingEnum.FUSE);
        /// <summary>
        /// Uses order 603, the same number as the automat's maximum check, but in the fuse
        /// category.
        /// </summary>
        [PropertyOrder(603)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsFuse))]
        [Property(Text = ElectricaCalcLocalizationDictionary.IMax, Category = ElectricaCoreLocalizationDictionary.ПроверкиПредохранителя, ReadOnly = true)]
        public ElMaxKzCheck FuseMaxKzCheck => new ElCalcChecker(EsnFider).GetMaxKzCheck(ElFiderFillingEnum.FUSE);

        /// <summary>
        /// The UZO checks pass UZO. The leakage row has a narrower filter than the nominal current
        /// row.
        /// </summary>
        [PropertyOrder(600)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsUzo))]
        [Property(Text = ElectricaCalcLocalizationDictionary.CurrentStateCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиУЗО, ReadOnly = true)]
        public ElNominalCurrentCheck UzoNominalCurrentCheck => new ElCalcChecker(EsnFider).GetNominalCurrentCheck(ElFiderFillingEnum.UZO);
        /// <summary>
        /// Shown only when FiderWrapperIsUzoAndIsUzoLeakICheck passes.
        /// </summary>
        [PropertyOrder(601)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsUzoAndIsUzoLeakICheck))]
        [Property(Text = ElectricaCoreLocalizationDictionary.I__3_Iутечки, Category = ElectricaCoreLocalizationDictionary.ПроверкиУЗО, ReadOnly = true)]
        public ElLeakICheck UzoLeakICheck => new ElCalcChecker(EsnFider).GetLeakICheck(ElFiderFillingEnum.UZO);

        /// <summary>
        /// The starter checks pass STARTER: the nominal current check and the check of the working
        /// current against the starter's range.
        /// </summary>
        [PropertyOrder(600)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsStarter))]
        [Property(Text = ElectricaCalcLocalizationDictionary.CurrentStateCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиПускателя, ReadOnly = true)]
        public ElNominalCurrentCheck StarterNominalCurrentCheck => new ElCalcChecker(EsnFider).GetNominalCurrentCheck(ElFiderFillingEnum.STARTER);
        /// <summary>
        /// The starter range check returns an ElStarterCheck, the only row of that type.
        /// </summary>
        [PropertyOrder(601)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsStarter))]
        [Property(Text = ElectricaCoreLocalizationDictionary.Imin_Iр_Imax, Category = ElectricaCoreLocalizationDictionary.ПроверкиПускателя, ReadOnly = true)]
        public ElStarterCheck StarterStarterCurrentCheck => new ElCalcChecker(EsnFider).GetStarterCurrentCheck(ElFiderFillingEnum.STARTER);

        /// <summary>
        /// The only frequency transformer check, read from GetFreqTransPowerCheck with
        /// FREQUENCY_TRANSFORMER.
        /// </summary>
        [PropertyOrder(600)]
        [DynamicPropertyFilter(typeof(FiderWrapperIsFrequenceTransformer))]
        [Property(Text = ElectricaCalcLocalizationDictionary.FreqConverterStateCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиЧастотногоПреобразователя, ReadOnly = true)]
        public ElFreqTransPowerCheck FreqTransPowerCheck => new ElCalcChecker(EsnFider).GetFreqTransPowerCheck(ElFiderFillingEnum.FREQUENCY_TRANSFORMER);

        /// <summary>
        /// The cable rows run from 699 to 703 in their own category. All of them but the instant
        /// current row use EsnFiderTypeIsOutputFider.
        /// </summary>
        [PropertyOrder(699)]
        [DynamicPropertyFilter(typeof(EsnFiderTypeIsOutputFider))]
        [Property(Text = PlatformLocalizationDictionary.CableFatalChecks, Category = ElectricaCoreLocalizationDictionary.ПроверкиКабеля, ReadOnly = true)]
        public ElCableCheckPrpContainer CableDbAttachCheck
        {
            get
            {
                // Each cable check getter builds a fresh checker and runs CheckWires before
                // reading its result. Nothing is cached, so the wire checks run again on every
                // read of every cable row. The container properties are only filled after
                // CheckWires has run.
                var forcer = new ElCalcChecker(EsnFider);
                forcer.CheckWires();
                return forcer.CableDbAttachCheck;
            }
        }

        /// <summary>
        /// This row alone among the cable rows uses IsCableInstCurrentCheck as its filter.
        /// </summary>
        [PropertyOrder(700)]
        [Property(Text = ElectricaCalcLocalizationDictionary.InstCurrCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиКабеля, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(IsCableInstCurrentCheck))]
        public ElCableCheckPrpContainer CableInstCurrentCheck
        {
            get
            {
                // Same pattern as above: CheckWires must run before CableInstCurrentCheck is read.
                var forcer = new ElCalcChecker(EsnFider);
                forcer.CheckWires();
                return forcer.CableInstCurrentCheck;
            }
        }

        [PropertyOrder(701)]
        [Property(Text = ElectricaCalcLocalizationDictionary.LongTimeCurrentCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиКабеля, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(EsnFiderTypeIsOutputFider))]
        public ElCableCheckPrpContainer CableLongCurrentCheck
        {
            get
            {
                // CheckWires must run first; it is the call that fills CableLongCurrentCheck on
                // the checker.
                var forcer = new ElCalcChecker(EsnFider);
                forcer.CheckWires();
                return forcer.CableLongCurrentCheck;
            }
        }

        [PropertyOrder(702)]
        [Property(Text = ElectricaCalcLocalizationDictionary.HeatModeCheck, Category = ElectricaCoreLocalizationDictionary.ПроверкиКабеля, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(EsnFiderTypeIsOutputFider))]
        public ElCableCheckPrpContainer CableTemperatureCheck
        {
            get
            {
                // CheckWires must run first; it is the call that fills CableTemperatureCheck on
                // the checker.
                var forcer = new ElCalcChecker(EsnFider);
                forcer.CheckWires();
                return forcer.CableTemperatureCheck;
            }
        }

        /// <summary>
        /// Returns an ElDeltaUCheck rather than a container, but it is filled by the same
        /// CheckWires call.
        /// </summary>
        [PropertyOrder(703)]
        [Property(Text = ElectricaCalcLocalizationDictionary.DeltaU, Category = ElectricaCoreLocalizationDictionary.ПроверкиКабеля, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(EsnFiderTypeIsOutputFider))]
        public ElDeltaUCheck DeltaUCheck
        {
            get
            {
                // CheckWires must run first; it is the call that fills DeltaUCheck on the checker.
                var forcer = new ElCalcChecker(EsnFider);
                forcer.CheckWires();
                return forcer.DeltaUCheck;
            }
        }

        #endregion

        #region Fider access

        /// <summary>
        /// The cast fails when the base holds a fider that is not an ElFider. In that case this
        /// throws NullReferenceException at once rather than returning null, so every property
        /// below can dereference EsnFider without a check.
        /// </summary>
        public ElFider EsnFider => CaeFider as ElFider ?? throw new NullReferenceException();

        /// <summary>
        /// Explicit implementation, so callers using the interface get the same throwing accessor
        /// as the public EsnFider property.
        /// </summary>
        IElFider ElAppAddIn.IEsnFiderProvider.EsnFider => EsnFider;

        #region Implementation of IRectPropertyItem

        /// <summary>
        /// The rect control edits the underlying fider object, not this wrapper.
        /// </summary>
        public object RectPropertyObject => CaeFider;

        /// <summary>
        /// Delegates to the fider when it implements IRectPropertyItem. Otherwise it returns a new
        /// empty list on every call, so items added to that list are not kept.
        /// </summary>
        public IList<IRectPropertyItem> RectChildren => (CaeFider as IRectPropertyItem)?.RectChildren ?? new List<IRectPropertyItem>();

        /// <summary>
        /// Reads Image straight from CaeFider, with no IRectPropertyItem check, unlike the other
        /// rect members.
        /// </summary>
        public Enum RectImage => CaeFider.Image;

        /// <summary>
        /// Falls back to the fider's TitleName when the fider has no rect title of its own.
        /// </summary>
        public string RectTitle => (CaeFider as IRectPropertyItem)?.RectTitle ?? CaeFider.TitleName;

        /// <summary>
        /// There is no fallback here: when the fider is not an IRectPropertyItem, the image is
        /// null.
        /// </summary>
        public IImageSource ObjectImage => (CaeFider as IRectPropertyItem)?.ObjectImage;

        /// <summary>
        /// Kept on the wrapper, not the fider, so each wrapper has its own page state.
        /// </summary>
        private bool _isPropPageOpened;
        /// <summary>
        /// Set by the rect panel. The setter raises PropertyChanged so bound views update.
        /// </summary>
        public bool IsPropPageOpened
        {
            // Starts false.
            get { return _isPropPageOpened; }
            set
            {
                // Notifies on every assignment, even when the value is unchanged.
                _isPropPageOpened = value;
                NotifyPropertyChanged(nameof(IsPropPageOpened));
            }
        }

        /// <summary>
        /// Backing field for the expansion state, held per wrapper like _isPropPageOpened.
        /// </summary>
        private bool _isChildrenExpanded;
        /// <summary>
        /// Tracks whether the rect panel shows this item's children, and raises a notification on
        /// every set.
        /// </summary>
        public bool IsChildrenExpanded
        {
            get { return _isChildrenExpanded; }
            set
            {
                // Notifies on every assignment, even when the value is unchanged.
                _isChildrenExpanded = value;
                NotifyPropertyChanged(nameof(IsChildrenExpanded));
            }
        }

        /// <summary>
        /// Does nothing when the fider does not implement IRectPropertyItem.
        /// </summary>
        public void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            (CaeFider as IRectPropertyItem)?.InsertChildBefore(dropChild, currentChild);
        }

        /// <summary>
        /// Like InsertChildBefore, this is forwarded to the fider and does nothing when the fider
        /// is not an IRectPropertyItem.
        /// </summary>
        public void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            (CaeFider as IRectPropertyItem)?.InsertChildAfter(dropChild, currentChild);
        }

        /// <summary>
        /// Returns false, so no drop is allowed, when the fider does not implement
        /// IRectPropertyItem.
        /// </summary>
        public bool CanDropBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            // The pattern match short-circuits, so item.CanDropBefore runs only after the cast has
            // succeeded.
            return CaeFider is IRectPropertyItem item && item.CanDropBefore(dropChild, currentChild);
        }

        /// <summary>
        /// Same rule as CanDropBefore: false unless the fider is an IRectPropertyItem and agrees to
        /// the drop.
        /// </summary>
        public bool CanDropAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            return CaeFider is IRectPropertyItem item && item.CanDropAfter(dropChild, currentChild);
        }

        #endregion

        #endregion

        #region PropertyChanged

        /// <summary>
        /// Raised by InvokePropertyChanged and NotifyPropertyChanged, always with this wrapper as
        /// the sender.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the handlers with this wrapper as the sender, even when the args came from the
        /// fider.
        /// </summary>
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            // The args are passed through as they are, so a null argument reaches the handlers
            // unchanged.
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Builds new event args from the name. The rect flags above use it with nameof.
        /// </summary>
        public void NotifyPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region Implementation of ICwWeakEventListener

        /// <summary>
        /// The weak event manager calls this for the subscription made in the constructor.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only notifications from the property-changed manager are handled here; returning
            // false for any other manager tells the weak event system that this listener did not
            // consume the event.
            if (managerType == typeof(CwPropertyChangedEventManager))
            {
                var args = e as PropertyChangedEventArgs;
                // Relays the fider's own change notification under the same property name, so the
                // property panel refreshes this wrapper's rows when the underlying fider changes.
                // If e is not a PropertyChangedEventArgs, args is null and listeners receive a
                // null argument.
                InvokePropertyChanged(args);
                // Reports the event as handled.
                return true;
            }

            // Any other manager type is ignored, and no event is raised.
            return false;
        }

        #endregion
    }
}
