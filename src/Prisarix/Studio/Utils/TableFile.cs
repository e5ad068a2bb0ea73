using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Studio.Utils
{
    /// <summary>
    /// Файл таблицы: список строк одного типа, хранимый как XML.
    /// <para>
    /// Корневой элемент <c>Table</c> содержит по элементу на строку; элемент строки назван по типу
    /// строки (или по <see cref="TableFileTypeNameAttribute"/>), его дочерние элементы – колонки.
    /// Колонки – свойства с <see cref="ColumnInfo"/> (имя колонки – <see cref="ItemAttribute.Name"/>,
    /// а если оно пусто – имя свойства), кроме помеченных <c>Serialize = false</c>; у типа без
    /// <see cref="ColumnInfo"/> колонками служат свойства с другим <see cref="IColumnAttribute"/>
    /// (такие строки – отчёты, их только пишут). Значения хранятся текстом
    /// <see cref="Converter"/>: числа в инвариантной культуре, перечисления по имени.
    /// </para>
    /// <para>
    /// Колонка, которой нет в файле, оставляет значение свойства по умолчанию; элемент, не
    /// совпавший ни с одной колонкой, пропускается. Строка создаётся конструктором без параметров.
    /// </para>
    /// Экземпляр служит сериализатором настроек (<see cref="ISettingsSerializer"/>) и базой таблиц,
    /// которые сами читают и пишут свой файл (<see cref="Load"/>, <see cref="Save()"/>).
    /// </summary>
    public class TableFile : ISettingsSerializer
    {
        private const string TableElementName = "Table";

        #region Таблица как файл

        /// <summary>
        /// Путь к файлу таблицы; null у таблицы без своего файла
        /// </summary>
        protected virtual string TablePath => null;

        /// <summary>
        /// Строки таблицы
        /// </summary>
        protected virtual IList TableRows => (this as ICiTable)?.List;

        /// <summary>
        /// Тип строки таблицы
        /// </summary>
        protected virtual Type TableRowType => (this as ICiTable)?.ItemType;

        /// <summary>
        /// Заменяет строки таблицы строками её файла; без файла таблица остаётся пустой.
        /// </summary>
        public virtual void Load()
        {
            var rows = TableRows;
            var path = TablePath;
            if (rows == null || TableRowType == null || string.IsNullOrEmpty(path))
            {
                return;
            }

            rows.Clear();
            if (!File.Exists(path))
            {
                return;
            }

            foreach (var row in Open(TableRowType, path))
            {
                rows.Add(row);
            }
        }

        /// <summary>
        /// Записывает строки таблицы в её файл.
        /// </summary>
        public virtual void Save()
        {
            var rows = TableRows;
            var path = TablePath;
            if (rows == null || TableRowType == null || string.IsNullOrEmpty(path))
            {
                return;
            }

            Save(TableRowType, rows, path);
        }

        #endregion

        #region Открытие

        /// <summary>
        /// Строки типа <typeparamref name="T"/> из файла
        /// </summary>
        public static List<T> Open<T>(string fileName)
        {
            return Open(typeof(T), fileName).Cast<T>().ToList();
        }

        /// <summary>
        /// Строки типа <paramref name="rowType"/> из файла
        /// </summary>
        public static IList Open(Type rowType, string fileName)
        {
            Guard.ThrowIf.Argument.IsNull(rowType, nameof(rowType));
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));

            return ReadRows(rowType, XDocument.Load(fileName));
        }

        /// <summary>
        /// Добавляет в таблицу строки из файла
        /// </summary>
        public static void Open(ICiTable table, string fileName)
        {
            Guard.ThrowIf.Argument.IsNull(table, nameof(table));

            foreach (var row in Open(table.ItemType, fileName))
            {
                table.List.Add(row);
            }
        }

        /// <summary>
        /// Строки типа <paramref name="rowType"/> из текста, который дал <see cref="SaveToText"/>;
        /// пустой текст даёт пустой список.
        /// </summary>
        public static IList OpenFromTextData(Type rowType, string data)
        {
            Guard.ThrowIf.Argument.IsNull(rowType, nameof(rowType));

            if (string.IsNullOrWhiteSpace(data))
            {
                return CreateList(rowType);
            }

            return ReadRows(rowType, XDocument.Parse(data));
        }

        /// <summary>
        /// Добавляет в таблицу строки из текста, который дал <see cref="SerializeToString"/>
        /// </summary>
        public static void DeserializeFromString(ICiTable table, string data)
        {
            Guard.ThrowIf.Argument.IsNull(table, nameof(table));

            foreach (var row in OpenFromTextData(table.ItemType, data))
            {
                table.List.Add(row);
            }
        }

        #endregion

        #region Сохранение

        /// <summary>
        /// Записывает строки в файл; колонки берутся по типу <typeparamref name="T"/>
        /// </summary>
        public static void Save<T>(IEnumerable<T> rows, string fileName)
        {
            Save(typeof(T), rows, fileName);
        }

        /// <summary>
        /// Записывает строки в файл; колонки берутся по типу <paramref name="rowType"/>
        /// </summary>
        public static void Save(Type rowType, IEnumerable rows, string fileName)
        {
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));

            CreateDocument(rowType, rows).Save(fileName);
        }

        /// <summary>
        /// Записывает строки таблицы в файл
        /// </summary>
        public static void Save(ICiTable table, string fileName)
        {
            Guard.ThrowIf.Argument.IsNull(table, nameof(table));

            Save(table.ItemType, table.List, fileName);
        }

        /// <summary>
        /// Строки как текст, который читает <see cref="OpenFromTextData"/>
        /// </summary>
        public static string SaveToText(Type rowType, IEnumerable rows)
        {
            return CreateDocument(rowType, rows).ToString();
        }

        /// <summary>
        /// Строки таблицы как текст, который читает <see cref="DeserializeFromString"/>
        /// </summary>
        public static string SerializeToString(ICiTable table)
        {
            Guard.ThrowIf.Argument.IsNull(table, nameof(table));

            return SaveToText(table.ItemType, table.List);
        }

        #endregion

        #region ISettingsSerializer

        /// <summary>
        /// Записывает записи настроек строками типа <paramref name="recordType"/>
        /// </summary>
        public void Save(string path, List<ISettingItem> settings, Type recordType)
        {
            Save(recordType, settings, path);
        }

        /// <summary>
        /// Читает записи настроек из файла. Запись с тем же <see cref="ISettingItem.SettingName"/>,
        /// что уже есть в списке, заменяет её, остальные добавляются. Без файла он создаётся из
        /// текущих записей.
        /// </summary>
        public void Load(List<ISettingItem> settings, string path, Type recordType)
        {
            Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));

            if (!File.Exists(path))
            {
                if (settings.Count > 0)
                {
                    Save(path, settings, recordType);
                }

                return;
            }

            foreach (var record in Open(recordType, path).OfType<ISettingItem>())
            {
                var index = settings.FindIndex(s => s != null && s.SettingName == record.SettingName);
                if (index >= 0)
                {
                    settings[index] = record;
                }
                else
                {
                    settings.Add(record);
                }
            }
        }

        #endregion

        #region Формат

        private static XDocument CreateDocument(Type rowType, IEnumerable rows)
        {
            Guard.ThrowIf.Argument.IsNull(rowType, nameof(rowType));

            var columns = GetColumns(rowType);
            var rowName = XmlConvert.EncodeLocalName(GetRowName(rowType));
            var table = new XElement(TableElementName);

            if (rows != null)
            {
                foreach (var row in rows)
                {
                    if (row == null)
                    {
                        continue;
                    }

                    var element = new XElement(rowName);
                    foreach (var column in columns)
                    {
                        var value = column.Property.GetValue(row, null);
                        // A null value writes no element, so reading leaves the property's default.
                        if (value != null)
                        {
                            element.Add(new XElement(column.ElementName, Converter.ToString(value)));
                        }
                    }

                    table.Add(element);
                }
            }

            return new XDocument(new XDeclaration("1.0", "utf-8", null), table);
        }

        private static IList ReadRows(Type rowType, XDocument document)
        {
            var result = CreateList(rowType);
            var root = document.Root;
            if (root == null)
            {
                return result;
            }

            var columns = GetColumns(rowType).Where(c => c.Setter != null).ToList();
            foreach (var element in root.Elements())
            {
                var row = Activator.CreateInstance(rowType, true);
                foreach (var column in columns)
                {
                    var cell = element.Element(column.ElementName);
                    if (cell == null)
                    {
                        continue;
                    }

                    try
                    {
                        column.Setter.Invoke(row, new[] { column.ToValue(cell.Value) });
                    }
                    catch (Exception ex)
                    {
                        // One unreadable cell keeps its default and does not lose the row.
                        ExceptionLogger.Log(ex);
                    }
                }

                result.Add(row);
            }

            return result;
        }

        private static IList CreateList(Type rowType)
        {
            return (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(rowType));
        }

        private static string GetRowName(Type rowType)
        {
            var attribute = rowType.GetCustomAttribute<TableFileTypeNameAttribute>(false);
            return string.IsNullOrEmpty(attribute?.TypeName) ? rowType.Name : attribute.TypeName;
        }

        private static List<Column> GetColumns(Type rowType)
        {
            var properties = rowType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                    .Where(p => p.GetIndexParameters().Length == 0 && p.CanRead)
                                    .ToList();

            var columns = new List<Column>();
            foreach (var property in properties)
            {
                var info = property.GetCustomAttribute<ColumnInfo>(true);
                if (info == null || !info.Serialize)
                {
                    continue;
                }

                columns.Add(new Column(property, string.IsNullOrEmpty(info.Name) ? property.Name : info.Name));
            }

            if (columns.Count == 0 && !properties.Any(p => p.IsDefined(typeof(ColumnInfo), true)))
            {
                foreach (var property in properties)
                {
                    if (property.GetCustomAttributes(true).OfType<IColumnAttribute>().Any())
                    {
                        columns.Add(new Column(property, property.Name));
                    }
                }
            }

            return columns;
        }

        /// <summary>
        /// Колонка таблицы: свойство строки и имя его элемента в файле
        /// </summary>
        private sealed class Column
        {
            private readonly IColumnInfoConverter _converter;

            public Column(PropertyInfo property, string name)
            {
                Property = property;
                ElementName = XmlConvert.EncodeLocalName(name);
                Setter = property.GetSetMethod(true);

                var converterAttribute = property.GetCustomAttribute<ColumnInfoConverterAttribute>(true);
                if (converterAttribute?.ConverterType != null)
                {
                    _converter = Activator.CreateInstance(converterAttribute.ConverterType) as IColumnInfoConverter;
                }
            }

            public PropertyInfo Property { get; }

            public string ElementName { get; }

            public MethodInfo Setter { get; }

            /// <summary>
            /// Значение свойства из текста ячейки; конвертер колонки правит старые значения до
            /// приведения к типу свойства.
            /// </summary>
            public object ToValue(string text)
            {
                object value = text;
                if (_converter != null && _converter.IsNeedConvert(value))
                {
                    value = _converter.Convert(value);
                }

                if (value != null && Property.PropertyType.IsInstanceOfType(value))
                {
                    return value;
                }

                return Converter.ToObject(value?.ToString(), Property.PropertyType);
            }
        }

        #endregion
    }
}
