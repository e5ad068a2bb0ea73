/*
 * Holds a radiator filling configuration edited in a property grid: a name, eight choke presence
 * flags, a bypass with its two choke ids, and Maevski tap settings. Choke presence is not kept in
 * separate fields but as membership in one set keyed by the choke id enum, and every choke flag
 * property reads and writes that set. IsEquals compares two configurations by choke presence and
 * bypass data, and MaevskiTapSide is derived from the choke layout whenever the chokes sit on one
 * side only.
 */
using Prisarix.Platform.Localization;
using Prisarix.Data.Localization;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators.PropertyVisible;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Acad.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;

using DbChokeIds = Prisarix.Heating.DB.DbObjects.ChokeIds;
using Prisarix.Heating.DB.DbObjects;
using System.Linq;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// Конфигурация наполнения радиатора
    /// </summary>
    [CategoryOrders(
        PlatformLocalizationDictionary.ОбщиеХарактеристикиРадиатора, 0,
        HtNetsLocalizationDictionary.Штуцера, 1,
        HtNetsLocalizationDictionary.Байпас, 2)]
    public sealed class RadiatorFillingConfig : INotifyPropertyChanged, BrineRiaPresentBypassProvider
    {
        /// <summary>
        /// Backing value for MaevskiTapSide; it is returned only when the chokes are not all on one
        /// side, otherwise the getter ignores it.
        /// </summary>
        private MaevskiTapSide _maevskiTapSide;

        /// <summary>
        /// Set of choke ids marked present; membership is the only storage for the eight choke
        /// flags, adding an id twice keeps one entry and removing an absent id does nothing.
        /// </summary>
        private readonly HashSet<DbChokeIds> _chokePresence = new HashSet<DbChokeIds>();

        /// <summary>
        /// Localized default name, resolved once when the instance is created; a later change of UI
        /// language does not alter the stored text.
        /// </summary>
        private string _configName = CadToolwareLocalizationDictionary.БезИмени.GetLocalizedString();

        /// <summary>
        /// Признак наличия штуцера
        /// </summary>
        internal bool IsPresent(DbChokeIds chokeIds)
        {
            return _chokePresence.Contains(chokeIds);
        }

        /// <summary>
        /// True adds the id and returns early; false removes it, so repeating the same value leaves
        /// the set unchanged.
        /// </summary>
        private void SetPresent(DbChokeIds chokeIds, bool val)
        {
            if (val)
            {
                _chokePresence.Add(chokeIds);
                return;
            }
            _chokePresence.Remove(chokeIds);
        }

        /// <summary>
        /// Имя шаблона
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = HtNetsLocalizationDictionary.ИмяШаблона, Category = PlatformLocalizationDictionary.ОбщиеХарактеристикиРадиатора)]
        public string ConfigName
        {
            get { return _configName; }
            // ConfigName is the only property in this class whose setter raises PropertyChanged;
            // it fires even when the new value equals the old one.
            set
            {
                _configName = value;
                InvokePropertyChanged(nameof(ConfigName));
            }
        }

        /// <summary>
        /// Each choke flag is a view over _chokePresence rather than its own field, so IsEquals,
        /// which checks every DbChokeIds value through IsPresent, covers these flags without
        /// listing them.
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = HtNetsLocalizationDictionary.Наличие1_гоЛевого, Category = HtNetsLocalizationDictionary.Штуцера)]
        public bool IsPresentFirstLeftChoke
        {
            get { return IsPresent(DbChokeIds.FirstLeftChoke); }
            set { SetPresent(DbChokeIds.FirstLeftChoke, value); }
        }

        [PropertyOrder(101)]
        [Property(Text = HtNetsLocalizationDictionary.Наличие2_гоЛевого, Category = HtNetsLocalizationDictionary.Штуцера)]
        public bool IsPresentSecondLeftChoke
        {
            get { return IsPresent(DbChokeIds.SecondLeftChoke); }
            set { SetPresent(DbChokeIds.SecondLeftChoke, value); }
        }

        [PropertyOrder(102)]
        [Property(Text = HtNetsLocalizationDictionary.Наличие1_гоПравого, Category = HtNetsLocalizationDictionary.Штуцера)]
        public bool IsPresentFirstRightChoke
        {
            get { return IsPresent(DbChokeIds.FirstRightChoke); }
            set { SetPresent(DbChokeIds.FirstRightChoke, value); }
        }

        [PropertyOrder(102)]
        [Property(Text = HtNetsLocalizationDictionary.Наличие2_гоПравого, Category = HtNetsLocalizationDictionary.Штуцера)]
        public bool IsPresentSecondRightChoke
        {
            get { return IsPresent(DbChokeIds.SecondRightChoke); }
            set { SetPresent(DbChokeIds.SecondRightChoke, value); }
        }

        [PropertyOrder(103)]
        [Property(Text = HtNetsLocalizationDictionary.Наличие1_гоНижнего, Category = HtNetsLocalizationDictionary.Штуцера)]
        public bool IsPresentFirstBottomChoke
        {
            get { return IsPresent(DbChokeIds.FirstBottomChoke); }
            set { SetPresent(DbChokeIds.FirstBottomChoke, value); }
        }

        [PropertyOrder(104)]
        [Property(Text = HtNetsLocalizationDictionary.Наличие2_гоНижнего, Category = HtNetsLocalizationDictionary.Штуцера)]
        public bool IsPresentSecondBottomChoke
        {
            get { return IsPresent(DbChokeIds.SecondBottomChoke); }
            set { SetPresent(DbChokeIds.SecondBottomChoke, value); }
        }

        [PropertyOrder(105)]
        [Property(Text = HtNetsLocalizationDictionary.Наличие1_гоВерхнего, Category = HtNetsLocalizationDictionary.Штуцера)]
        public bool IsPresentFirstTopChoke
        {
            get { return IsPresent(DbChokeIds.FirstTopChoke); }
            set { SetPresent(DbChokeIds.FirstTopChoke, value); }
        }

        [PropertyOrder(106)]
        [Property(Text = HtNetsLocalizationDictionary.Наличие2_гоВерхнего, Category = HtNetsLocalizationDictionary.Штуцера)]
        public bool IsPresentSecondTopChoke
        {
            get { return IsPresent(DbChokeIds.SecondTopChoke); }
            set { SetPresent(DbChokeIds.SecondTopChoke, value); }
        }

        /// <summary>
        /// Признак наличия байпаса
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = HtNetsLocalizationDictionary.НаличиеБайпаса, Category = HtNetsLocalizationDictionary.Байпас)]
        public bool IsPresentBypass { get; set; }

        /// <summary>
        /// Первый штуцер байпаса
        /// </summary>
        [PropertyOrder(101)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsPresentBypass))]
        [Property(Text = HtDbLocalizationDictionary.ПервыйШтуцер, Category = HtNetsLocalizationDictionary.Байпас)]
        public DbChokeIds FirstChokeId { get; set; }

        /// <summary>
        /// Второй штуцер байпаса
        /// </summary>
        [PropertyOrder(102)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsPresentBypass))]
        [Property(Text = HtDbLocalizationDictionary.ВторойШтуцер, Category = HtNetsLocalizationDictionary.Байпас)]
        public DbChokeIds SecondChokeId { get; set; }

        /// <summary>
        /// Сравнение двух конфигураций наполнения
        /// </summary>
        public static bool IsEquals(RadiatorFillingConfig config1, RadiatorFillingConfig config2)
        {
            // Two nulls are equal and exactly one null is unequal, so callers can pass unset
            // configurations.
            if (config1 == null && config2 == null)
                return true;
            if (config1 == null || config2 == null)
                return false;

            // Every DbChokeIds value is checked, including any not exposed by a property;
            // ConfigName, IsPresentMaevskiTap and MaevskiTapSide are never compared, so
            // configurations differing only in them count as equal.
            if (Enum.GetValues(typeof(DbChokeIds)).Cast<DbChokeIds>()
                .Any(val => config1.IsPresent(val) != config2.IsPresent(val)))
                return false;

            if (config1.IsPresentBypass != config2.IsPresentBypass)
                return false;

            // Bypass choke ids matter only when the bypass is present; with the bypass off,
            // leftover FirstChokeId and SecondChokeId values are ignored, so two configurations
            // without bypass but with different FirstChokeId are equal.
            if (config1.IsPresentBypass)
            {
                if (config1.FirstChokeId != config2.FirstChokeId || config1.SecondChokeId != config2.SecondChokeId)
                    return false;
            }
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so that code outside the class can announce a change under any property name;
        /// with no subscribers nothing happens.
        /// </summary>
        public void InvokePropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        #region fill

        /// <summary>
        /// Свойство, определяющее наличие крана Маевского в наполнении. 
        /// </summary>
        public bool IsPresentMaevskiTap { get; set; }

        /// <summary>
        /// Признак того, что штуцера есть только с левой стороны
        /// </summary>
        public bool ChokesOnlyAtLeftSide =>
            !IsPresentFirstTopChoke && !IsPresentSecondTopChoke &&
            IsPresentFirstLeftChoke && IsPresentSecondLeftChoke &&
            !IsPresentFirstBottomChoke && !IsPresentSecondBottomChoke &&
            !IsPresentFirstRightChoke && !IsPresentSecondRightChoke;

        /// <summary>
        /// Признак того, что штуцера есть только с правой стороны
        /// </summary>
        public bool ChokesOnlyAtRightSide =>
            !IsPresentFirstTopChoke && !IsPresentSecondTopChoke &&
            !IsPresentFirstLeftChoke && !IsPresentSecondLeftChoke &&
            !IsPresentFirstBottomChoke && !IsPresentSecondBottomChoke &&
            IsPresentFirstRightChoke && IsPresentSecondRightChoke;

        /// <summary>
        /// Сторона крана Маевского
        /// </summary>
        public MaevskiTapSide MaevskiTapSide
        {
            get
            {
                // Outside the two one-sided layouts the stored value is returned as set.
                if (!(ChokesOnlyAtRightSide || ChokesOnlyAtLeftSide))
                    return _maevskiTapSide;
                // Both left chokes present and all six others absent gives Obliqued; both right
                // chokes present and the rest absent gives Straight. A layout with only the first
                // left choke matches neither case and returns the stored value.
                return ChokesOnlyAtLeftSide ? MaevskiTapSide.Obliqued: MaevskiTapSide.Straight;
            }
            // The setter always stores the value, but while the chokes are one-sided the getter
            // overrides it, so reading right after writing can return something else.
            set { _maevskiTapSide = value; }
        }

        #endregion
    }
}
