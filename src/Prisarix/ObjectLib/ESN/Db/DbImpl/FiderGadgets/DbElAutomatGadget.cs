/*
 * Presents a circuit-breaker database component, held in DbObject and read through a soft cast, as
 * a feeder gadget whose settings appear in a property grid under filter attributes keyed to its
 * protection flags. Each selectable setting follows one pattern: a private list parsed from a
 * scale string on the component feeds the grid's drop-down through a nested ValueListConverter.
 * The getter returns the sole list entry when the list holds exactly one value and otherwise the
 * stored backing field, and the setter stores the value and raises a change under RectTitle.
 * UnlinkCurrent and FiderGadgetCharacteristics read these same getters, so a stored choice drives
 * both the computed trip current and the summary text.
 */
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;


namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets {

    /// <summary>
    /// Описание для группы гаджетов Автомат. 
    /// </summary>
    [RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
    [CategoryOrders(PlatformLocalizationDictionary.Технические_характеристики, 1, PlatformLocalizationDictionary.Описание_компонента, 2)]
    [ItemSerializable]
    public sealed class DbElAutomatGadget : DbObjectProvider, IElAutomatVisibilityProvider, IGuardAndCurrentChoiceProvider {
        /// <summary>
        /// Признак нахождения компонента внутри гаджета - Автомат.
        /// </summary>
        [Property(Visible = false)]
        public bool IsAutomat => this.Automat != null;

        /// <summary>
        /// Компонент гаджета - Автомат.
        /// </summary>
        private DbElAutomat Automat => this.DbObject as DbElAutomat;

        /// <summary>
        /// Свойство объекта является ли он Тепловым РО.
        /// </summary>
        [Property(Visible = false)]
        public bool IsHeatGuard {
            get {
                // Automat is an "as" cast, so it is null whenever DbObject holds any other type;
                // checking first keeps the flag false instead of dereferencing null.
                if (!this.IsAutomat)
                    return false;

                return this.Automat.IsHeatGuard;
            }
        }
        /// <summary>
        /// Свойство объекта является ли он Кз РО.
        /// </summary>
        [Property(Visible = false)]
        public bool IsKzGuard => this.IsAutomat && this.Automat.IsKzGuard;

        /// <summary>
        /// Свойство объекта является ли он Уцо РО.
        /// </summary>
        [Property(Visible = false)]
        public bool IsUzoGuard => this.IsAutomat && this.Automat.HasUzo;

        /// <summary>
        /// Свойство объекта является ли он ЭР РО.
        /// </summary>
        [Property(Visible = false)]
        public bool IsErGuard => this.IsAutomat && this.Automat.IsElectronicR;

        /// <summary>
        /// Одиночный или множественный выбор по токам мгновенного расцепителя для гаджета - Автомат.
        /// </summary>
        [Property(Visible = false)]
        public ElInstantKzCurrentChoiseEnum InstantCurrentChoice => this.IsAutomat ? this.Automat.InstantCurrentChoice : ElInstantKzCurrentChoiseEnum.BY_CURRENT;

        /// <summary>
        /// Одиночный или множественный выбор по токам расцепителя долговременной защиты для гаджета - Автомат.
        /// </summary>
        [Property(Visible = false)]
        public ElCurrentChoiseEnum CurrentChoice => (this.Automat != null) ? this.Automat.CurrentChoice : ElCurrentChoiseEnum.BY_CURRENT;

        /// <summary>
        /// Токи уставки расцепителя в зоне перегрузки (Ir, А).
        /// </summary>
        [TypeConverter(typeof(InstCurrentValuesProvider))]
        [DynamicPropertyFilter(typeof(AutomatIsHeatGuard))]
        [DatabaseSerializableAttribute]
        [Property(Text = ElsLocalizationDictionary.ТокиУставкиРасцепителяВЗонеПерегрузкиIr_А, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(100)]
        public double InstCurrent {
            get {
                // InstCurrent returns 0 without a component, unlike the other setting getters,
                // which fall back to their stored field because their lists are then empty.
                if (!IsAutomat)
                    return 0;

                // InstCurrentValues is recomputed on every read, so CurrentScale is parsed again
                // each time. A single-value scale leaves nothing to choose and overrides the
                // stored value; e.g. a scale parsing to [16] yields 16 even if _iInst holds 25.
                if (this.InstCurrentValues.Count == 1)
                    return this.InstCurrentValues[0];
                // With zero or several scale values the stored choice is returned as it is; it is
                // not checked against the list, so a value set under an earlier scale persists
                // after the scale changes.
                return this._iInst;
            }
            set {
                // The setter stores the value even when the scale has one entry; the getter then
                // keeps ignoring it until the scale grows to several values.
                this._iInst = value;
                // The change is announced under RectTitle, the name every setting setter in this
                // class uses, rather than under the property's own name.
                this.InvokePropertyChanged(nameof(RectTitle));
            }
        }

        /// <summary>
        /// Stored overload-current choice, used only when the scale does not reduce to one value;
        /// it reads as 0 until set.
        /// </summary>
        private double _iInst = 0d;

        /// <summary>
        /// Характеристика срабатывания автомата (Tm).
        /// </summary>
        [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByCurve))]
        [Property(Text = ElsLocalizationDictionary.ТипХарактеристикиСрабатыванияРасцепителяTm, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(101)]
        public string AutomatCharReleaseType => (!this.IsAutomat) ? "-" : this.Automat.AutomatCharReleaseType;

        /// <summary>
        /// Кратность нижней границы (о.е.).
        /// </summary>
        [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByCurve))]
        [Property(Text = ElsLocalizationDictionary.КратностьНижнейГраницы_о_е_, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(102)]
        public double AutomatReleaseMinCoef => !this.IsAutomat ? 1 : this.Automat.AutomatReleaseMinCoef;

        /// <summary>
        /// Кратность верхней границы (о.е.).
        /// </summary>
        [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByCurve))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КратностьВерхнейГраницы_о_е_, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(103)]
        public double AutomatReleaseMaxCoef => !this.IsAutomat ? 1 : this.Automat.AutomatReleaseMaxCoef;

        /// <summary>
        /// Коллекция первого параметра тока уставки расцепителя в зоне перегрузки (Ir, А).
        /// </summary>
        private List<double> InstCurrentValues => this.IsAutomat ?
            StringToDoubleParser.ConvertStringToDoubleList(this.Automat.CurrentScale) :
            new List<double>();

        /// <summary>
        /// Множественная кратность уставки защиты (Km).
        /// </summary>
        [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByMultiplicity))]
        [TypeConverter(typeof(MultiplicityAutomatCoefValuesProvider))]
        [DatabaseSerializable]
        [Property(Text = ElsLocalizationDictionary.КратностьУставкиРасцепителяВЗонеКЗКm_О_е_, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(104)]
        public double MultiplicityAutomatCoef {
            get {
                // There is no IsAutomat check here. Without a component
                // MultiplicityAutomatCoefValues is empty, so the stored field is returned.
                if (this.MultiplicityAutomatCoefValues.Count == 1)
                    return this.MultiplicityAutomatCoefValues[0];
                // Several or no Km values: the last stored choice is returned unvalidated.
                return this._multiplicityAutomatCoef;
            }
            set {
                this._multiplicityAutomatCoef = value;
                // Same RectTitle notification as the other settings, so a new multiplicity reaches
                // dependents of that name.
                this.InvokePropertyChanged(nameof(RectTitle));
            }
        }

        /// <summary>
        /// Stored Km choice, 0 until set; UnlinkCurrent multiplies by it, so an unset value gives a
        /// trip current of 0 in the multiplicity case.
        /// </summary>
        private double _multiplicityAutomatCoef = 0;

        private List<double> MultiplicityAutomatCoefValues {
            get {
                // A missing component yields an empty list, which both the getter and
                // MultiplicityAutomatCoefValuesProvider treat as "no fixed choice".
                if (this.Automat == null)
                    return new List<double>();
                // Parsed from MultiplicityScale on each access; the same list backs the grid's
                // drop-down, so the grid and the getter agree on the single-value case.
                return StringToDoubleParser.ConvertStringToDoubleList(this.Automat.MultiplicityScale);
            }
        }

        /// <summary>
        /// Ток уставки расцепителя в зоне КЗ (Im, А).
        /// </summary>
        [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByCurrent))]
        [TypeConverter(typeof(ReleaseCurrentValuesProvider))]
        [DatabaseSerializable]
        [Property(Text = ElsLocalizationDictionary.ТокУставкиРасцепителяВЗонеКЗIm_А, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(105)]
        public double ReleaseCurrent {
            get {
                // The Im scale comes from CurrentReleaseScale; one entry overrides the stored
                // value exactly as for Ir.
                if (this.ReleaseCurrentValues.Count == 1)
                    return this.ReleaseCurrentValues[0];
                return this._releaseCurrent;
            }
            set {
                this._releaseCurrent = value;
                // Notifies RectTitle like the other setters.
                this.InvokePropertyChanged(nameof(RectTitle));
            }
        }

        /// <summary>
        /// Stored Im choice. UnlinkCurrent also returns it directly for any CurrentChoice other
        /// than multiplicity or curve.
        /// </summary>
        private double _releaseCurrent = 0;

        /// <summary>
        /// Empty without a component, so ReleaseCurrent then returns its stored field.
        /// </summary>
        private List<double> ReleaseCurrentValues => this.IsAutomat ?
            StringToDoubleParser.ConvertStringToDoubleList(this.Automat.CurrentReleaseScale) :
            new List<double>();

        /// <summary>
        /// Множественный токи уставки дифференциального расцепителя (I, мА).
        /// </summary>
        [DynamicPropertyFilter(typeof(AutomatIsUzoGuard))]
        [TypeConverter(typeof(CurrentUzoValuesProvider))]
        [DatabaseSerializable]
        [Property(Text = ElsLocalizationDictionary.ТокУставкиДифференциальногоРасцепителяI__MA, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(106)]
        public double CurrentUzo {
            get {
                // The differential current, in mA, comes from CurrentScaleUzo and follows the same
                // single-value rule.
                if (this.CurrentUzoValues.Count == 1)
                    return this.CurrentUzoValues[0];
                return this._currentUzo;
            }

            set {
                this._currentUzo = value;
                // Notifies RectTitle like the other setters.
                this.InvokePropertyChanged(nameof(RectTitle));
            }
        }

        /// <summary>
        /// Stored differential-current choice, 0 until set.
        /// </summary>
        private double _currentUzo = 0;

        /// <summary>
        /// Backs CurrentUzoValuesProvider and the getter; empty without a component.
        /// </summary>
        private List<double> CurrentUzoValues => this.IsAutomat ?
            StringToDoubleParser.ConvertStringToDoubleList(this.Automat.CurrentScaleUzo) :
            new List<double>();

        /// <summary>
        /// Множественная кратность уставки защиты (Ki).
        /// </summary>
        [DynamicPropertyFilter(typeof(IsErGuardInstantCurrentChoiceByMultiplicity))]
        [TypeConverter(typeof(MultiplicityCoefInstantProvider))]
        [DatabaseSerializable]
        [Property(Text = ElsLocalizationDictionary.КратностьУставкиМгновенногоРасцепителяКi_О_е_, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(107)]
        public double MultiplicityCoefInstant {
            get {
                // The Ki scale comes from KzKiScale; one entry overrides the stored value.
                if (this.MultiplicityCoefInstantValues.Count == 1)
                    return this.MultiplicityCoefInstantValues[0];
                return this._multiplicityCoefInstant;
            }
            set {
                this._multiplicityCoefInstant = value;
                // Notifies RectTitle like the other setters.
                this.InvokePropertyChanged(nameof(RectTitle));
            }
        }

        /// <summary>
        /// Stored Ki choice; defaults to 0 as a double field.
        /// </summary>
        private double _multiplicityCoefInstant;

        /// <summary>
        /// Recomputed on every read; empty without a component.
        /// </summary>
        private List<double> MultiplicityCoefInstantValues => this.IsAutomat ?
                StringToDoubleParser.ConvertStringToDoubleList(this.Automat.KzKiScale) :
                new List<double>();

        /// <summary>
        /// Ток уставки мгновенного расцепителя (Ii, А).
        /// </summary>
        [DynamicPropertyFilter(typeof(IsErGuardInstantCurrentChoiceByCurrent))]
        [TypeConverter(typeof(ReleaseCurrentInstantValuesProvider))]
        [DatabaseSerializable]
        [Property(Text = ElsLocalizationDictionary.ТокУставкиМгновенногоРасцепителяIi_А, Category = PlatformLocalizationDictionary.Технические_характеристики)]
        [PropertyOrder(108)]
        public double ReleaseCurrentInstant {
            get {
                // The Ii scale comes from KzIiScale; one entry overrides the stored value.
                if (this.ReleaseCurrentInstantValues.Count == 1)
                    return this.ReleaseCurrentInstantValues[0];
                return this._releaseCurrentInstant;
            }

            set {
                this._releaseCurrentInstant = value;
                // Notifies RectTitle like the other setters.
                this.InvokePropertyChanged(nameof(RectTitle));
            }
        }

        /// <summary>
        /// Stored Ii choice; defaults to 0.
        /// </summary>
        private double _releaseCurrentInstant;

        /// <summary>
        /// Backs ReleaseCurrentInstantValuesProvider and the getter.
        /// </summary>
        private List<double> ReleaseCurrentInstantValues => this.IsAutomat ?
            StringToDoubleParser.ConvertStringToDoubleList(this.Automat.KzIiScale) :
            new List<double>();

        /// <summary>
        /// Ток срабатывания электромагнитного расцепителя (А).
        /// </summary>
        [DynamicPropertyFilter(typeof(AutomatIsKzGuard))]
        [Property(Text = ElsLocalizationDictionary.ТокСраб_Эл_маг_Расцепителя_A, Category = PlatformLocalizationDictionary.Технические_характеристики, ReadOnly = true)]
        [PropertyOrder(193)]
        public double UnlinkCurrent {
            get {
                // Without a component the trip current is 0, before CurrentChoice is consulted.
                if (!IsAutomat)
                    return 0;

                // CurrentChoice picks the source of the trip current. Any value other than the two
                // cases below, including BY_CURRENT, leaves the switch and returns ReleaseCurrent.
                switch (this.CurrentChoice) {
                    case ElCurrentChoiseEnum.BY_MULTIPLICITY:
                        // Without a thermal release the base is the nominal current; with one it
                        // is the chosen overload setting Ir. For example, NominalCur 16 and Km 10
                        // give 160 A.
                        if (!this.Automat.IsHeatGuard)
                            return this.Automat.NominalCur * this.MultiplicityAutomatCoef;

                        // With a thermal release, Ir 12.5 and Km 10 give 125 A. The result goes
                        // through InstCurrent, so a single-value Ir scale applies here too.
                        return this.InstCurrent * this.MultiplicityAutomatCoef;
                    case ElCurrentChoiseEnum.BY_CURVE:
                        // In the curve case the upper multiple AutomatReleaseMaxCoef is used, so
                        // the trip is taken at the top of the band; e.g. NominalCur 25 and a
                        // maximum coefficient of 10 give 250 A.
                        if (!this.Automat.IsHeatGuard)
                            return this.Automat.NominalCur * this.Automat.AutomatReleaseMaxCoef;

                        // Ir 20 with a maximum coefficient of 5 gives 100 A.
                        return this.InstCurrent * this.Automat.AutomatReleaseMaxCoef;
                }
                return this.ReleaseCurrent;
            }
        }

        /// <summary>
        /// Количество.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Количество, Category = PlatformLocalizationDictionary.Описание_компонента, ReadOnly = true)]
        [PropertyOrder(200)]
        public override int Count {
            get {
                // Only power-circuit gadgets that hold a component take their count from the pole
                // count via CalculateCountByPhaseCount. Information gadgets, and gadgets without a
                // component, count as one.
                if (this.FiderGadgetType == ElFiderGadgetType.POWER && this.IsAutomat)
                    return this.CalculateCountByPhaseCount(this.Automat.DbPoleCount);

                return 1;
            }

            // Assignments are discarded because the count is always derived from the gadget type
            // and the component.
            set {
            }
        }

        /// <summary>
        /// Тип компонента базы данных.
        /// </summary>
        public override Type DbIdType => typeof(DbElAutomat);

        /// <summary>
        /// Вовзращает тип соответсвующего объекта в базе данных.
        /// </summary>
        protected override Type GetGadgetType() {
            // Returns the same type as DbIdType, so both members stay tied to DbElAutomat.
            return typeof(DbElAutomat);
        }

        /// <summary>
        /// Характеристики объекта.
        /// </summary>
        protected override string FiderGadgetCharacteristics {
            get {
                // Each applicable setting appends one fragment in the order of the checks below,
                // and that order is the display order. The literal fragments carry their own
                // trailing spaces as separators.
                StringBuilder result = new StringBuilder();

                // Ir appears for thermal releases. The text comes from a localized format string
                // filled with the current InstCurrent.
                if (IsHeatGuard) {
                    result.Append(
                        string.Format(
                            LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Ir__0_А),
                            DoubleParser.ToString(this.InstCurrent, null)));
                }

                // The three short-circuit branches test different CurrentChoice values, so at most
                // one of Km, Im and Tm is appended.
                if (this.IsKzGuard && this.CurrentChoice == ElCurrentChoiseEnum.BY_MULTIPLICITY) {
                    result.Append(string.Format("Km={0}   ", DoubleParser.ToString(this.MultiplicityAutomatCoef, null)));
                }

                // Im uses a localized format, while Km and Tm use fixed literals.
                if (this.IsKzGuard && this.CurrentChoice == ElCurrentChoiseEnum.BY_CURRENT) {
                    result.Append(
                        string.Format(
                            LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Im__0_А),
                            DoubleParser.ToString(this.ReleaseCurrent, null)));
                }

                // Tm shows the component's characteristic type text instead of a number.
                if (this.IsKzGuard && this.CurrentChoice == ElCurrentChoiseEnum.BY_CURVE) {
                    result.Append(string.Format("Tm={0}   ", this.AutomatCharReleaseType));
                }

                // The differential current is appended independently of the short-circuit choice
                // whenever the component has an RCD.
                if (this.IsUzoGuard) {
                    result.Append(
                        string.Format(
                            LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.I___0_МА),
                            DoubleParser.ToString(this.CurrentUzo, null)));
                }

                // Ki and Ii are mutually exclusive through InstantCurrentChoice, and both require
                // the electronic-release flag.
                if (this.IsErGuard && this.InstantCurrentChoice == ElInstantKzCurrentChoiseEnum.BY_MULTIPLICITY) {
                    result.Append(string.Format("Ki={0}   ", DoubleParser.ToString(this.MultiplicityCoefInstant, null)));
                }

                if (this.IsErGuard && this.InstantCurrentChoice == ElInstantKzCurrentChoiseEnum.BY_CURRENT) {
                    result.Append(string.Format("Ii={0}   ", DoubleParser.ToString(this.ReleaseCurrentInstant, null)));
                }

                // Without a component every flag is false, so the result is an empty string.
                return result.ToString();
            }
        }

        /// <summary>
        /// Поставщик данных параметра токов уставки расцепителя в зоне перегрузки (Ir, А).
        /// </summary>
        sealed class InstCurrentValuesProvider : ValueListConverter<DbElAutomatGadget, double> {
            /// <summary>
            /// Предоставляет значения параметра для объекта.
            /// </summary>
            /// <param name="gadget">Объект для которого нужно предоставить значение.</param>
            /// <returns>Значение параметра.</returns>
            protected override List<double> GetValues(DbElAutomatGadget gadget) => gadget?.InstCurrentValues ?? new List<double>();
        }

        /// <summary>
        /// Поставщик данных параметра множественного кратности уставки.
        /// </summary>
        sealed class MultiplicityAutomatCoefValuesProvider : ValueListConverter<DbElAutomatGadget, double> {
            /// <summary>
            /// Предоставляет значения параметра для объекта.
            /// </summary>
            /// <param name="gadget">Объект для которого нужно предоставить значение.</param>
            /// <returns>Значение параметра.</returns>
            protected override List<double> GetValues(DbElAutomatGadget gadget) {
                // A null gadget gets an empty list, so the drop-down offers no values.
                if (gadget == null)
                    return new List<double>();
                // Returns the gadget's freshly parsed list.
                return gadget.MultiplicityAutomatCoefValues;
            }
        }

        /// <summary>
        /// Поставщик данных параметра тока уставки расцепителя.
        /// </summary>
        sealed class ReleaseCurrentValuesProvider : ValueListConverter<DbElAutomatGadget, double> {
            /// <summary>
            /// Предоставляет значения параметра для объекта.
            /// </summary>
            /// <param name="gadget">Объект для которого нужно предоставить значение.</param>
            /// <returns>Значение параметра.</returns>
            protected override List<double> GetValues(DbElAutomatGadget gadget) => gadget?.ReleaseCurrentValues ?? new List<double>();
        }

        /// <summary>
        /// Поставщик данных параметра тока уставки дифференциального расцепителя.
        /// </summary>
        sealed class CurrentUzoValuesProvider : ValueListConverter<DbElAutomatGadget, double> {
            /// <summary>
            /// Предоставляет значения параметра для объекта.
            /// </summary>
            /// <param name="gadget">Объект для которого нужно предоставить значение.</param>
            /// <returns>Значение параметра.</returns>
            protected override List<double> GetValues(DbElAutomatGadget gadget) => gadget?.CurrentUzoValues ?? new List<double>();
        }

        /// <summary>
        /// Поставщик данных параметра множественного кратности тока уставки.
        /// </summary>
        sealed class MultiplicityCoefInstantProvider : ValueListConverter<DbElAutomatGadget, double> {
            /// <summary>
            /// Предоставляет значения параметра для объекта.
            /// </summary>
            /// <param name="gadget">Объект для которого нужно предоставить значение.</param>
            /// <returns>Значение параметра.</returns>
            protected override List<double> GetValues(DbElAutomatGadget gadget) {
                // Same null handling as the other providers.
                if (gadget == null)
                    return new List<double>();
                // Returns the list parsed from KzKiScale.
                return gadget.MultiplicityCoefInstantValues;
            }
        }

        /// <summary>
        /// Поставщик данных параметра тока уставки расцепителя мгновенного.
        /// </summary>
        sealed class ReleaseCurrentInstantValuesProvider : ValueListConverter<DbElAutomatGadget, double> {
            /// <summary>
            /// Предоставляет значения параметра для объекта.
            /// </summary>
            /// <param name="gadget">Объект для которого нужно предоставить значение.</param>
            /// <returns>Значение параметра.</returns>
            protected override List<double> GetValues(DbElAutomatGadget gadget) => gadget?.ReleaseCurrentInstantValues ?? new List<double>();
        }
    }
}
