/*
 * Holds one DbLtKiTable record: name, description, category, curve type and the curve itself,
 * stored as serialized text in CurveDb. The Curve property builds an LtLightCurve from that text
 * on first read and caches it. SetCurve works the other way: it caches a given curve and writes
 * its serialized form back to CurveDb. CurveType and the cached curve's IsStandart flag are kept
 * in step from both sides, and a category change must pass a cancellable CategoryChanging event
 * before the change events are raised.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.ESN.Db.KCC;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// DbLtKiTableTypeConverter is attached here; for data older than branch version 19 it sets
    /// CurveType to Standart on records whose DbName is in its fixed list.
    /// </summary>
    [DbConverter(typeof(DbLtKiTableTypeConverter))]
    [DataType(Text = ElsLocalizationDictionary.ТаблицаКи, Category = ElsLocalizationDictionary.Электроприемники_Светильники)]
    public sealed class DbLtKiTable : ICategoryProvider, INotifyPropertyChanged, IDbIdProvider
    {
        private string _category;

        [PropertyOrder(1)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Имя, Category = PlatformLocalizationDictionary.Основные_параметры, Main = true)]
        public string DbName { get; set; }

        [PropertyOrder(2)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Category = PlatformLocalizationDictionary.Основные_параметры)]
        public string DbDescription { get; set; }

        [PropertyOrder(3)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.Основные_параметры, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string Category
        {
            get { return _category; }
            set
            {
                // If any CategoryChanging handler sets Cancel, the new value is dropped and
                // neither CategoryChanged nor PropertyChanged is raised.
                if (InvokeCategoryChanging())
                {
                    _category = value;
                    InvokeCategoryChanged();
                }
            }
        }

        /// <summary>
        /// Holds the text produced by LtLightCurve.SerializeToString. Curve reads it only while
        /// building its cache, so assigning CurveDb after the first Curve read leaves the cached
        /// curve unchanged.
        /// </summary>
        [PropertyOrder(4)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТаблицаКи, Category = PlatformLocalizationDictionary.Основные_параметры, EditorType = typeof(SelectObjectEditor<CurveDbSelector>), TypeConverter = typeof(CurveDbConverter))]
        public string CurveDb { get; set; }

        /// <summary>
        /// Gives the display text for CurveDb. When the context instance is an ObjectTypeDescriptor
        /// wrapping a DbLtKiTable, the caption includes that table's DbName; otherwise the plain
        /// caption is used, and value and destinationType are ignored.
        /// </summary>
        private sealed class CurveDbConverter : TypeConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (!(context.Instance is ObjectTypeDescriptor))
                {
                    return ElsLocalizationDictionary.КоэффициентыИспользования.GetLocalizedString();
                }

                DbLtKiTable lte = ((ObjectTypeDescriptor)context.Instance).Object as DbLtKiTable;
                if (lte != null)
                {
                    return string.Format(ElsLocalizationDictionary.КоэффициентыИспользования_0_.GetLocalizedString(), lte.DbName);
                }

                return ElsLocalizationDictionary.КоэффициентыИспользования.GetLocalizedString();
            }
        }

        [PropertyOrder(4)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТипТаблицыКи, Category = PlatformLocalizationDictionary.Основные_параметры)]
        public KiCurveType CurveType
        {
            get { return _curveType; }
            set 
            { 
                // Only an already built curve gets the flag here; while the cache is empty, the
                // Curve getter sets IsStandart from CurveType as it builds the curve.
                _curveType = value;
                if (_curve != null)
                {
                     _curve.IsStandart = CurveType == KiCurveType.Standart;
                }
            }
        }
        private KiCurveType _curveType;

        /// <summary>
        /// Reading Curve here builds the cache if needed. The modal viewer is bound to the curve's
        /// FactorList as LtKccRecord rows, and the curve is serialized after the viewer closes.
        /// CurveDb itself is not assigned, so the caller must store the returned text.
        /// </summary>
        public string SelectCurveDb()
        {
            using (KccViewerForm form = new KccViewerForm())
            {
                form.Text = string.Format(ElsLocalizationDictionary.КоэффициентыИспользования__0__.GetLocalizedString(), Curve.CurveName);
                form.SetData(typeof(LtKccRecord), Curve.FactorList);
                form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
            }

            return Curve.SerializeToString();
        }

        private LtLightCurve _curve;
        public LtLightCurve Curve
        {
            get
            {
                if (_curve != null)
                {
                    return _curve;
                }

                _curve =
                    new LtLightCurve
                    {
                        CurveName =
                            CaeModelLocalizationDictionary.LightCurve.GetLocalizedString()
                    };

                _curve.DeserializeFromString(CurveDb);

                _curve.IsStandart = CurveType == KiCurveType.Standart;

                return _curve;
            }
        }

        /// <summary>
        /// Stores the passed instance itself, so later edits to it show through Curve, and then
        /// rewrites CurveDb from it. IsStandart on that curve is not reset from CurveType.
        /// </summary>
        public void SetCurve(LtLightCurve origCurve)
        {
            _curve = origCurve;

            CurveDb = Curve.SerializeToString();
        }

        public event CancelEventHandler CategoryChanging;
        /// <summary>
        /// Returns true when there are no handlers or the shared CancelEventArgs ends with Cancel
        /// false; a later handler can override an earlier one's choice.
        /// </summary>
        private bool InvokeCategoryChanging()
        {
            CancelEventArgs args = new CancelEventArgs();
            if (CategoryChanging != null)
            {
                CategoryChanging(this, args);
            }
            return !args.Cancel;
        }

        public event EventHandler CategoryChanged;
        /// <summary>
        /// CategoryChanged is raised first, then PropertyChanged for "Category".
        /// </summary>
        private void InvokeCategoryChanged()
        {
            if (CategoryChanged != null)
            {
                CategoryChanged(this, EventArgs.Empty);
            }
            InvokePropertyChanged("Category");
        }

        public int DbId { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        private void InvokePropertyChanged(string propName)
        {
            PropertyChangedEventArgs args = new PropertyChangedEventArgs(propName);
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }

        public override string ToString()
        {
            return DbName;
        }
    }
}
