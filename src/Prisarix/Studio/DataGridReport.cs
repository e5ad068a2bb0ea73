/*
 * Turns a list of objects into rows of display strings for a grid and writes edited cell text back
 * into the objects. Initialize must run first: it reads the ColumnInfo attributes of the item type
 * into sorted columns and a per-type map from column name to PropertyInfo, and it creates a
 * read-only configuration under RootItem. Reading and writing cells resolve a column to a property
 * by name in the map of the object's runtime type, converting enums, booleans, numbers and colors
 * to and from text. Configurations, each a named list of column numbers, are saved to and loaded
 * from an XML file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Wrapper;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using ColumnInfo = Prisarix.Reflection.ColumnInfo;

namespace Prisarix.Studio;

public class DataGridReport
{
    #region Public Classes

    /// <summary>Отвечает за сравнение и обновление набора данных</summary>
    public sealed class Report
    {
        /// <summary>
        /// Its children are ReportConfig items; Initialize replaces it, and loading adds entries or
        /// takes over existing names.
        /// </summary>
        public ItemComposite RootItem;
        /// <summary>
        /// The configuration marked active when saving; loading switches it to a config that
        /// carries the Active attribute.
        /// </summary>
        public ReportConfig CurrentConfig;

        private const string RootTag = "Configs";
        /// <summary>
        /// ConfigTag and ConfigTextTag share the same text: one names the element, the other the
        /// attribute holding the config's text.
        /// </summary>
        private const string ConfigTag = "Config";
        private const string ConfigTextTag = "Config";
        private const string ConfigActiveTag = "Active";
        private const string ColumnTag = "Column";
        private const string ColumnIdTag = "ColumnId";

        #region Public Properties

        /// <summary>Тип отображаемых элементов</summary>
        public Type TypeOfItems { get; set; }

        /// <summary>Список отображаемых элементов</summary>
        public IList DataList { get; set; }

        /// <summary>Список колонок отображемых в гриде</summary>
        public List<ReportColumn> ColumnList { get; set; } = new();

        /// <summary>
        /// Maps each registered type to its column names and properties. A type must be here before
        /// its objects can be read or written, otherwise the lookup throws KeyNotFoundException.
        /// </summary>
        public PropertiesDictionary Properties { get; } = new();
        /// <summary>
        /// Holds the visible columns in sorted order; index i here matches index i in ColumnList.
        /// </summary>
        public List<ColumnInfo> ColumnInfoList { get; } = new();

        #endregion

        #region Public Methods
        /// <summary>очищает списки колонок и объектов</summary>
        public void Clear()
        {
            // Leaves DataList, RootItem and CurrentConfig untouched.
            ColumnInfoList.Clear();
            Properties.Clear();
            ColumnList.Clear();
        }
        /// <summary>добавляет новый объект в список</summary>
        public void AddObject(object obj)
        {
            // The object is added even when null, but only non-null objects register their runtime
            // type, so a subclass of TypeOfItems gets its own property map.
            DataList.Add(obj);
            if(obj == null)
            { return;}
            if (!Properties.ContainsKey(obj.GetType()))
            {
                AddNewTypeToPropertyList(obj.GetType());
            }
        }
        /// <summary>инициализирует состояние отчета</summary>
        public void Initialize(Type typeOfItems, IList list)
        {
            // Clearing first lets Initialize be called again; without it, Properties.Add would
            // throw for a type already present.
            Clear();
            TypeOfItems = typeOfItems;
            DataList = list;
            RetriveAttributes(); //заполняем данные о колонках
            
            // A fresh root drops every configuration from earlier calls or loads.
            RootItem = new ItemComposite();

            //создаем readonly-конфиг
            ReportConfig rc = CreateConfig();
            // Name and Text both take the localized read-only text.
            rc.Name = rc.Text = PlatformLocalizationDictionary.ReadOnly.GetLocalizedString();

            rc.ReadOnly = true;
            // Adds one config column per visible column, in the same sorted order.
            foreach (ColumnInfo info in ColumnInfoList)
            {
                ReportConfigColumn c = new(info);
                rc.Children.Add(c);
            }
            RootItem.Children.Add(rc);
            CurrentConfig = rc;
        }
        #endregion

        #region Private Methods

        //заполняет список свойств объекта для указаного типа
        private void AddNewTypeToPropertyList(Type objectType)
        {
            //метод обрабатывает только атрибуты [ColumnInfo]... ибо только по ним определяется состав атрибутов Report'а
            var dictionary = new Dictionary<string, PropertyInfo>();
            // The type is registered before scanning, and Dictionary.Add throws for a type already
            // present, so callers test ContainsKey first.
            Properties.Add(objectType, dictionary);
            foreach (PropertyInfo info in objectType.GetProperties())
            {
                // Only the first ColumnInfo on each property counts, and unlike RetriveAttributes
                // this includes columns marked invisible.
                var attributes = (ColumnInfo[])info.GetCustomAttributes(typeof(ColumnInfo), true);
                if (attributes.Length > 0)
                {
                    ColumnInfo attr = attributes[0];
                    Type type = attr.ColumnType;
                    if (type == null)
                    {
                        type = info.PropertyType;
                    }
                    // A null Name is stored under the empty string; two properties with the same
                    // name, or two unnamed ones, make Add throw ArgumentException.
                    string name = string.Empty;
                    if (attr.Name != null)
                    {
                        name = attr.Name;
                    }
                    dictionary.Add(name, info);
                }
            }
        }
        /// <summary>
        /// Заполняем данными информацию о колонках
        /// </summary>
        private void RetriveAttributes()
        {
            // Reads the public instance properties of the item type.
            PropertyInfo[] propertyInfos = TypeOfItems.GetProperties();
            
            //список образовался
            
            //информационная структура для сопоставления отоброжаемого значения и свойства объекта
            var infoAndString = new Dictionary<ColumnInfo, MyPair>();
            
            foreach (PropertyInfo info in propertyInfos)
            {
                var attributes = (ColumnInfo[])info.GetCustomAttributes(typeof(ColumnInfo), true);
                if (attributes.Length > 0)
                {
                    ColumnInfo attr = attributes[0];
                    // Hidden columns get neither a ColumnInfoList entry nor a property mapping.
                    if(!attr.Visible)
                    { continue;}
                    // Fills the missing type on the attribute object itself, so CreateColumn and
                    // value conversion see the property's type.
                    if(attr.ColumnType == null)
                    { attr.ColumnType = info.PropertyType;}
                    string name = string.Empty;
                    if (attr.Name != null)
                    {
                        name = attr.Name;
                    }
                    ColumnInfoList.Add(attr);
                    // Keyed by the attribute object, so the name and property can be found again
                    // after the sort below.
                    infoAndString.Add(attr, new MyPair {Name = name, Info = info});
                }
            }  
            
            // The order comes from how ColumnInfo compares itself; ColumnList and the property map
            // are built after the sort, so all three follow that order.
            CollectionUtills.InsertionSort(ColumnInfoList);
            //теперь запишем колонки в ColumnList
            
            //объекты создаются для колонок в отсортированном порядке
            var dictionary = new Dictionary<string, PropertyInfo>();
            //объекты создаются для колонок состояния
            Properties.Add(TypeOfItems, dictionary);
            // Duplicate names among visible columns make the dictionary Add throw
            // ArgumentException, leaving Initialize partly done.
            foreach (ColumnInfo t in ColumnInfoList)
            {
                //создаем пару свойств [ColumnInfo-PropertyInfo] для свойства объекта
                dictionary.Add(infoAndString[t].Name, infoAndString[t].Info);
                ReportColumn column = CreateColumn(t);
                ColumnList.Add(column);
            }            
        }


        /// <summary>
        /// A null info yields a column with no ColumnInfo and no flags, whose cells always read as
        /// empty because GetProperty returns null for it. The flags are exclusive and are tested in
        /// the order enum, bool, CwColor; ColumnType must already be set, as RetriveAttributes
        /// ensures.
        /// </summary>
        public static ReportColumn CreateColumn(ColumnInfo columnInfo)
        {
            //проверим допустимость передаваемых параметров
            var column = new ReportColumn();
            if (columnInfo == null)
            { return column;}
            column.ColumnInfo = columnInfo;
            Type type = columnInfo.ColumnType;
            if(type.IsEnum)
            {
                column.IsEnum = true;
            }
            else if(type == typeof(bool))
            {
                column.IsBool = true;
            }
            else if(type == typeof(CwColor))
            { 
                column.IsColor = true;
            }
            return column;
        }
        /// <summary>
        /// Calls to this method are kept only in builds that define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        private void CheckColumnList()
        {
            var argh = new List<int>();
            foreach (ColumnInfo t in ColumnInfoList)
            {
                if (false == argh.Contains(t.ColumnNumber) || (0 == t.ColumnNumber))
                {
                    argh.Add(t.ColumnNumber);
                }
            }
        }
        /// <summary>
        /// Swaps two entries of DataList; both indexes must be valid for that list.
        /// </summary>
        public void SwapItems(int row1, int row2)
        {
           object buff = DataList[row1];
            DataList[row1] = DataList[row2];
            DataList[row2] = buff;
        }

        /// <summary>
        /// obj must not be null. An unseen runtime type is registered first, then one string is
        /// produced per column, in ColumnList order.
        /// </summary>
        public string[] GetObjectData(object obj)
        {
            //в этом методе определяем является ли свойство объекта - enum'ом и обрабатываем соответствующим образом
            if (!(Properties.ContainsKey(obj.GetType())))
            {
                AddNewTypeToPropertyList(obj.GetType());
            }
            var result = new string[ColumnList.Count];
            for (int i = 0; i < ColumnList.Count; i++)
            {
                result[i] = GetObjectProperty(i, obj);
            }
            return result;
        }

        /// <summary>Принимает номер колонки и ссылку на объект, на выходе текст свойства объекта</summary>
        public string GetObjectProperty(int columnId, object obj)
        {
            // A null object, an unresolved property or a null value all give an empty string.
            object objValue = GetObjectPropertyValue(columnId, obj);
            if (objValue == null)
            {
                return string.Empty;
            }
            ReportColumn column = ColumnList[columnId];
            if (column.IsEnum)
            {
                // The enum's text comes from EnumManager, using the column's declared type.
                return EnumManager.GetStringValue(column.ColumnInfo.ColumnType, objValue);
            }
            if (column.IsBool)
            {
                // Booleans show as the localized Yes or No; color columns have no special case and
                // fall through to ToString.
                if (false == ((bool)(objValue)))
                {
                    return No;
                }
                return Yes;
            }
            return objValue.ToString ();            
        }
        /// <summary>Для указаной колонки получает действительное значение свойства объекта</summary>
        public object GetObjectPropertyValue(int columnId, object obj)
        {
            //проверим допустимость переданных параметров
            if(obj == null)
            { return null;}
            ReportColumn column = ColumnList[columnId];
            // Looks up by column name in the map of obj's runtime type, not of TypeOfItems.
            PropertyInfo info = Properties.GetProperty(obj, column);
            return ((info != null) ? info.GetValue(obj, null) : (null));
        }
        /// <summary>
        /// Reads the object at row objId of DataList.
        /// </summary>
        public object GetObjectPropertyValue(int columnId, int objId)
        {
            return GetObjectPropertyValue(columnId, DataList[objId]);
        }

        /// <summary>
        /// Evaluated on each access, so the text follows the current localization.
        /// </summary>
        private static string Yes => LocalizationManager.Localize(PlatformLocalizationDictionary.Yes);

        private static string No => LocalizationManager.Localize(PlatformLocalizationDictionary.No);

        /// <summary>поставить значение ячейки в объект по своству указанной колонки</summary>
        public void SetValueToObject(int indexColumn, object obj, object cellValue)
        {
            // Every failure in this block, including the ArgumentException below for a missing or
            // read-only property, is shown in a message box and not rethrown; errors raised before
            // SetValue leave the object unchanged.
            try
            {
                //сначала проверяем существование свойства, по указанной колонке, обрабатываем исключение если свойства не существует
                var info = Properties.GetProperty(obj, ColumnList[indexColumn]);
                if (info == null || (false == info.CanWrite))
                {
                    throw new ArgumentException();
                }
                object value = cellValue;
                ReportColumn column = ColumnList[indexColumn];
                // Text is first converted by column kind: "12" in an int column becomes 12 through
                // int.Parse, and text in a bool column becomes true only if it equals the
                // localized Yes. A parse failure here throws before any custom converter below is
                // tried.
                if (column.IsBool)
                {
                    value = GetBoolValue(cellValue);
                }
                else if(column.IsEnum)
                { 
                    value = GetEnumValue(column.ColumnInfo.ColumnType, cellValue);
                }
                else if(column.ColumnInfo.ColumnType == typeof(int))
                { value = int.Parse(cellValue.ToString());}
                else if(column.ColumnInfo.ColumnType == typeof(double))
                { value = DoubleParser.Parse(cellValue.ToString());}
                else if(column.ColumnInfo.ColumnType == typeof(Color))
                {
                    value = Utils.Converter.ToColor(cellValue.ToString());
                }
                else if(column.ColumnInfo.ColumnType == typeof(CwColor))
                {
                    value = Utils.Converter.ToColor(cellValue.ToString());
                }
                //делаем извращения над возвращаемым значением
                object[] attrConv = info.GetCustomAttributes(typeof(PropertyAttribute), true);
                PropertyAttribute pa;
                // A converter named by PropertyAttribute replaces the value when it accepts the
                // raw cell value's runtime type; it receives cellValue, not the value converted
                // above.
                if (attrConv.Length > 0)
                {
                    pa = attrConv [0] as PropertyAttribute ;
                    if (pa != null && pa.TypeConverter != null )
                    {
                            var bOverriden = Activator.CreateInstance( pa.TypeConverter ) as TypeConverter;
                            if (bOverriden != null && cellValue != null && bOverriden.CanConvertFrom( cellValue.GetType() ) )
                            {
                                value = bOverriden.ConvertFrom (cellValue);
                            }
                    }
                }
                // A TypeConverterAttribute is checked after that and, when usable, wins over both
                // earlier results. Its type name is resolved with Type.GetType, and a name that
                // does not resolve leads to an exception that ends in the message box.
                attrConv = info.GetCustomAttributes(typeof ( TypeConverterAttribute), true);
                if (attrConv.Length > 0)
                {
                    TypeConverterAttribute tbCoverter = attrConv [0] as TypeConverterAttribute;
                    if (tbCoverter != null && ( false == string.IsNullOrEmpty(tbCoverter.ConverterTypeName ) ) )
                    {
                        Type tbOverriden = Type.GetType( tbCoverter.ConverterTypeName );
                        var tbInstance = Activator.CreateInstance(tbOverriden) as TypeConverter;
                        if (tbInstance != null && cellValue != null && tbInstance.CanConvertFrom(cellValue.GetType()))
                        {
                            value = tbInstance.ConvertFrom(cellValue);
                        }
                    }
                }

                info.SetValue(obj, value, null);
            }
            catch (Exception ex)
            {
                CwPlatform.ResolveNotNull<Prisarix.Platform.PlatformIfaces.IMessageBox>().Show(ex.Message);
            }
        }
        private object GetEnumValue(Type enumType, object obj)
        {
            // Only enum types are accepted; anything else throws ArithmeticException.
            if (enumType.IsEnum == false)
            { throw new ArithmeticException();}
            EnumManager em = EnumManager.GetEnumManager(enumType);
            // Matches the text against each item's Title by exact, case-sensitive equality; no
            // match returns null.
            foreach(EnumManager.EnumItem item in em.Values)
            {
                if(item.Title == obj.ToString())
                { return item.Value;}
            }
            return null;
        }
        private object GetBoolValue(object obj)
        {
            // Any text other than the localized Yes, including No, gives false; a null obj throws,
            // which the caller reports.
            if(obj.ToString() == Yes)
            {
                return true;
            }
            return false;
        }

        /// <summary>Загружает отчеты из указанного файла и добавляет их в текущий список отчетов</summary>
        public void DeserializeConfigs(string configPath)
        {
            //проверка входящих параметров
            if(string.IsNullOrEmpty(configPath))
            { throw new ArgumentException();}
            // An empty path throws ArgumentException before the try and so reaches the caller,
            // while a missing file is not an error and simply loads nothing.
            if (File.Exists(configPath) == false)
            {
                return;
            }
            try
            {
                // With XmlResolver set to null, no external resources referenced by the document
                // are fetched.
                var doc = new XmlDocument { XmlResolver = null };
                doc.Load(configPath);
                // Only Config elements directly under the root element are read.
                XmlNodeList configs = doc.DocumentElement.SelectNodes(ConfigTag);
                foreach (XmlElement config in configs)
                {
                    //Создаем конфиг
                    //инициализируем его данными из накопленного в parser'е
                    //добавляем его в список отчетов "накопленный в parser'е" в текущий список
                    
                    //определяем название конфига и грузим колонки конфига
                    XmlNodeList columns = config.SelectNodes(ColumnTag);
                    string columnName = config.GetAttribute(ConfigTextTag);
                    // An existing child under the same name has its Parent cleared before the
                    // loaded config is attached, so the loaded one takes over that name.
                    if(RootItem.Children[columnName] != null)
                    {
                        RootItem.Children[columnName].Parent = null;
                    }
                    ReportConfig tmp = CreateConfig();
                    tmp.Name = tmp.Text = columnName;
                    LoadConfig(tmp, config);
                    //цикл по колонкам отчета
                    //для колонки определяем ее типа
                    foreach (XmlElement column in columns)
                    {
                        // ColumnId is parsed with int.Parse. Text that is not a number throws,
                        // which ends the whole load and leaves the configs already attached in
                        // place.
                        string cId = column.GetAttribute(ColumnIdTag);
                        //сопоставляем колонку из списка колонок
                        int number = int.Parse(cId);
                        ReportConfigColumn item = null;
                        // Negative numbers, which are written for columns without ColumnInfo, and
                        // numbers not found among the visible columns become a placeholder column;
                        // for example, ColumnId "-1" gives a column named with the localized
                        // new-column text.
                        if(number >= 0)
                        {
                            ColumnInfo info = ColumnInfoList.FirstOrDefault (findInfo => findInfo.ColumnNumber == number);
                            if(info != null)
                            {
                                item = new ReportConfigColumn(info);
                            }
                        }
                        if(item == null)
                        {
                            item = new ReportConfigColumn();
                        }
                        item.Parent = tmp;
                    }
                    tmp.Parent = RootItem;
                    //detect active config
                    if (config.HasAttribute(ConfigActiveTag))
                    {
                        // The Active attribute only has to be present, whatever its value; if
                        // several configs carry it, the last one read becomes current.
                        CurrentConfig = tmp;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged, not thrown.
                Utils.ExceptionLogger.Log(e);
            }
        }
        /// <summary>грузит прочие параметры конфига</summary>
        private void LoadConfig(ReportConfig config, XmlElement configElem)
        { }


        public void SerializeConfigs(string configPath)
        {
            // An empty path throws before the try; every later failure is logged instead of
            // thrown.
            if(string.IsNullOrEmpty(configPath))
            { throw new ArgumentException();}
            var settings = new XmlWriterSettings { Indent = true };
            try
            {
                using (XmlWriter writer = XmlWriterWrapper.Create(configPath, settings))
                {
                    Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));
                    writer.WriteStartDocument();
                    writer.WriteStartElement(RootTag);
                    //начало цикла по конфигам
                    foreach (var configItem in RootItem.Children.OfType <ReportConfig> ())
                    {
                        // Every ReportConfig under RootItem is written, the read-only one
                        // included. Only Text and the column numbers are stored, not ReadOnly, so
                        // a config loaded back has ReadOnly false.
                        writer.WriteStartElement(ConfigTag);
                        writer.WriteAttributeString(ConfigTextTag, configItem.Text);
                        if (CurrentConfig == configItem)
                        {
                            // Marks the current config, which loading restores as CurrentConfig.
                            writer.WriteAttributeString(ConfigActiveTag, "1");
                        }
                        SaveConfig(configItem, writer);
                        foreach (ReportConfigColumn c in configItem.Children.OfType <ReportConfigColumn>())
                        {
                            writer.WriteStartElement(ColumnTag);
                            // Columns without ColumnInfo are written as -1, which loading turns
                            // back into a placeholder column.
                            int id = c.ColumnInfo?.ColumnNumber ?? -1;
                            writer.WriteAttributeString(ColumnIdTag, id.ToString());
                            writer.WriteEndElement();
                        }
                        //название конфига
                        //данные конфига (свойства конфига)
                        //описание столбцов конфига
                        writer.WriteEndElement(); 
                    }
                    //конец цикла по конфигам
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Close();
                }
            }
            catch(Exception e)
            {
                Utils.ExceptionLogger.Log(e);
            }
        }

        /// <summary>Записывает прочие параметры конфига</summary>
        private void SaveConfig(ReportConfig config, XmlWriter writer)
        { }

        /// <summary>
        /// Every config in this class, read-only and loaded alike, is created here.
        /// </summary>
        public ReportConfig CreateConfig()
        {
            return new ReportConfig();
        }
        #endregion
        public class PropertiesDictionary : Dictionary<Type, Dictionary<string, PropertyInfo>>
        {
            /// <summary>
            /// Resolves a column to a property. A null owner throws ArgumentNullException, and a
            /// column without ColumnInfo or with a null Name gives null, so unnamed columns never
            /// resolve even though registration stores them under the empty string. An unregistered
            /// owner type throws KeyNotFoundException, and a name missing from that type's map
            /// gives null.
            /// </summary>
            public PropertyInfo GetProperty(object owner, ReportColumn column)
            {
                if(owner == null)
                { throw new ArgumentNullException();}
                if(column.ColumnInfo == null)
                {
                    return null;
                }
                string name = string.Empty;
                if(column.ColumnInfo.Name != null)
                {
                    name = column.ColumnInfo.Name;
                }
                else
                {
                    return null;
                }
                var dictionary = this[owner.GetType()];
                if(false == dictionary.ContainsKey(name))
                {
                    return null;
                }
                return dictionary[name]; 
            }
        }
        /// <summary>
        /// Pairs a column's name with its property while RetriveAttributes sorts the attributes.
        /// </summary>
        private class MyPair
        {
            public string Name;
            public PropertyInfo Info;
        }
    }

    /// <summary>
    /// A column description built by CreateColumn; at most one of its flags is true.
    /// </summary>
    public sealed class ReportColumn
    {
        #region public Properties
        public ColumnInfo ColumnInfo { get; set; }
        public bool IsEnum { get; set; }
        public bool IsBool { get; set; }
        public bool IsColor { get; set; }
        #endregion
    }

    /// <summary>
    /// A column entry inside a configuration. ColumnInfo is set only by the constructors and stays
    /// null for a placeholder.
    /// </summary>
    public sealed class ReportConfigColumn : Item
    {
        #region public Properties

        public ColumnInfo ColumnInfo { get; }

        #endregion

        /// <summary>
        /// A placeholder column, named with the localized new-column text.
        /// </summary>
        public ReportConfigColumn()
        {
            Name = Text = PlatformLocalizationDictionary.NewColumn.GetLocalizedString();
        }

        /// <summary>
        /// Name and Text become info.Name, or the empty string when that is null; info itself must
        /// not be null.
        /// </summary>
        public ReportConfigColumn(ColumnInfo info)
        {
            ColumnInfo = info;
            string name = string.Empty;
            if (info.Name != null)
            {
                name = info.Name;
            }
            Name = name;
            Text = name;
        }

        /// <summary>
        /// Copies through the base constructor and refers to the same ColumnInfo object as the
        /// source.
        /// </summary>
        public ReportConfigColumn(ReportConfigColumn item) : base(item)
        {
            ColumnInfo = item.ColumnInfo;
        }
    }
    /// <summary>
    /// A configuration node whose ReportConfigColumn children are saved in their current order.
    /// </summary>
    public sealed class ReportConfig : ItemComposite
    {
        #region Public Properties

        /// <summary>Если True, то колонки в отчете не модифицируются</summary>
        public bool ReadOnly { get; set; }

        #endregion
    }
    #endregion
}
