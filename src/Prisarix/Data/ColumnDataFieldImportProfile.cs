/*
 * Holds how one target data field is mapped to a column of an imported sheet. It stores the chosen
 * ExcelColumn, the IColumnImportStrategy that reads the cell, and the key and in-import flags, and
 * raises PropertyChanged so bound views stay current. GetValue packs the field, this profile, the
 * row, the typed source and the import profile into ColumnImportStrategyParams and lets the
 * strategy produce the value. The owning import profile decides through OnlyEditTemplateMode
 * whether a missing column counts as an error, which in turn drives IsKey and IncorrectSettings.
 * Profiles sort by PropertyOrder, then by Text.
 */
namespace Prisarix.Data
{
    #region

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using Prisarix.Data.Localization;
    using Prisarix.Platform.Localization;
    using Prisarix.Reflection;
    using Prisarix.Utils;

    #endregion

    /// <summary>
    /// Настройки импорта поля
    /// </summary>
    public sealed class ColumnDataFieldImportProfile : INotifyPropertyChanged, IComparable<ColumnDataFieldImportProfile>
    {
        /// <summary>
        /// The import profile is kept because ColumnIndexIsIncorrect reads its OnlyEditTemplateMode
        /// flag.
        /// </summary>
        public ColumnDataFieldImportProfile(string text, string dataField, string category,
            Type propertyType, int propertyOrder, IImportProfileBase importProfile)
            : this()
        {
            Category = category;
            Text = text;
            DataField = dataField;
            PropertyOrder = propertyOrder;
            DataType = propertyType;
            _importProfile = importProfile;
        }

        private ColumnDataFieldImportProfile()
        {
        }

        #region Fields

        public string Text { get; set; }

        private string _dataField;

        public string DataField
        {
            get => _dataField;
            private set
            {
                _dataField = value;
                OnPropertyChanged(nameof(DataField));
            }
        }

        public int PropertyOrder { get; set; }

        public Type DataType { get; }

        /// <summary>
        /// Starts as the shared Empty column, whose index is -1, so a new profile counts as
        /// unmapped until a real column is assigned.
        /// </summary>
        private ExcelColumn _column = ExcelColumn.Empty;

        public ExcelColumn Column
        {
            get => _column;
            set
            {
                _column = value;
                OnPropertyChanged(nameof(Column));
                // IncorrectSettings is computed from the column, so its change is announced as
                // well.
                OnPropertyChanged(nameof(IncorrectSettings));
            }
        }

        private IColumnImportStrategy _importStrategy;

        public IColumnImportStrategy ImportStrategy
        {
            get => _importStrategy;
            set
            {
                _importStrategy = value;
                OnPropertyChanged(nameof(ImportStrategy));
            }
        }

        private bool _isKey;

        public bool IsKey
        {
            // A key is reported only while a column is mapped or template-only editing is on. The
            // stored flag is kept, so choosing a column again restores it.
            get => !ColumnIndexIsIncorrect && _isKey;
            set
            {
                _isKey = value;
                // A key has to be imported, so turning the key on also turns IsInImport on.
                if (_isKey)
                {
                    IsInImport = true;
                }

                OnPropertyChanged(nameof(IsKey));
            }
        }

        private bool _isInImport = true;

        public bool IsInImport
        {
            get => _isInImport;
            // Setting false is ignored while the stored key flag is set, even if IsKey reads false
            // for lack of a column. Both notifications are raised either way, so bindings re-read
            // the value even when it did not change.
            set
            {
                // ключ не может быть удален из импорта
                if (!_isKey | value)
                {
                    _isInImport = value;
                }

                OnPropertyChanged(nameof(IsInImport));
                OnPropertyChanged(nameof(IncorrectSettings));
            }
        }

        private readonly IImportProfileBase _importProfile;

        #endregion

        #region Import

        /// <summary>
        /// Возвращает значение ячейки по данной колонке
        /// </summary>
        /// <param name="dataField"></param>
        /// <param name="row">Получаемый ряд</param>
        /// <param name="typedSource">Источник данных для декодирования ряда </param>
        /// <param name="importProfileBase">профиль импорта</param>
        /// <param name="value"></param>
        /// <returns>значение поля</returns>
        public bool GetValue(IItemProperty dataField, IRow row, IDataTypedSource typedSource,
            ImportProfileBase importProfileBase, out object value)
        {
            value = null;
            // With no strategy, or with a negative index such as Empty's -1, there is nothing to
            // read, so the method reports no value.
            if (ImportStrategy == null || Column.ColumnIndex < 0)
            {
                return false;
            }

            try
            {
                var importStrategyParams =
                    new ColumnImportStrategyParams(dataField, this, row, typedSource, importProfileBase);
                return ImportStrategy.GetValue(importStrategyParams, out value);
            }
            catch (Exception)
            {
                // Any exception from the strategy is treated as a failed read, and the caller gets
                // false instead.
                return false;
            }
        }

        public object ConvertBack(object oldValue)
        {
            // Returns null when no strategy is set; otherwise the strategy maps the value back.
            return ImportStrategy?.ConvertBack(oldValue);
        }

        /// <summary>
        /// True when no column is chosen, unless the owning profile is in template-editing-only
        /// mode, where no column is needed.
        /// </summary>
        private bool ColumnIndexIsIncorrect => (Column == null || Column.ColumnIndex == -1) &&
                                               !_importProfile.OnlyEditTemplateMode;

        /// <summary>
        /// Flags a field that is meant to be imported but has no usable column. A field left out of
        /// the import is never flagged.
        /// </summary>
        public bool IncorrectSettings => IsInImport && ColumnIndexIsIncorrect;

        #endregion

        #region INotifyPropertyChanged realization

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Имя категории
        /// </summary>
        public string Category { get; }


        /// <inheritdoc />
        public int CompareTo(ColumnDataFieldImportProfile other)
        {
            // Example: orders 1 and 2 give a negative result. With equal orders, Text "Area" sorts
            // before "Width" by ordinal comparison.
            var res = PropertyOrder.CompareTo(other.PropertyOrder);
            return res == 0 ? string.Compare(Text, other.Text, StringComparison.Ordinal) : res;
        }
    }
}
