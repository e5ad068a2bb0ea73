/*
 * Holds report configurations and the objects to show, turns one object into row text, and saves
 * or loads the configurations as XML. A configuration is a list of columns, and each column holds
 * one format per known data type. GetObjectData uses the current configuration and the object's
 * data type to fill each column's format with the object's field values. Column formats are tied
 * to data types by matching the Text of each ReportDataType.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml;
using Prisarix.Platform.Wrapper;
using Prisarix.Studio.Properties;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio
{
    public class Report
    {
        /// <summary>
        /// The XML has configs at the root, then config elements with an optional current attribute
        /// and a name, column elements with a name, and type elements with a name and format; all
        /// three levels use the same name tag.
        /// </summary>
        private const string ConfigsTag = "configs";
        private const string ConfigTag = "config";
        private const string ConfigNameTag = "name";
        private const string ColumnTag = "column";
        private const string ColumnNameTag = "name";
        private const string ColumnTypeTag = "type";
        private const string ColumnTypeNameTag = "name";
        private const string ColumnTypeFormatTag = "format";
        private const string CurrentConfigTag = "current";

        private readonly ArrayList _data = new ArrayList();

        #region Свойства

        public ReportConfigs Configs { get; } = new ReportConfigs();

        private ReportData DataType { get; } = new ReportData();

        /// <summary>
        /// Setting Data replaces the contents, not the list object, so holders of Data keep the
        /// same list; a null value makes AddRange throw.
        /// </summary>
        public IList Data
        {
            get => _data;
            set
            {
                _data.Clear();
                _data.AddRange(value);
            }
        }

        #endregion

        #region Методы

        public string[] GetObjectData(object obj)
        {
            // Returns null for objects whose CLR type has no ReportDataType; Configs.Current must
            // be set, or the column loop throws.
            var type = DataType.GetDataType(obj.GetType());
            if (type is null)
                return null;
            // Values are placed by each field's Order, which must lie in 0 to child count minus
            // one; slots with no field stay null.
            var values = new object[type.Children.Count];
            foreach (var field in type.Children.OfType<ReportDataField>())
                values[field.Order] = field.Property.GetValue(obj, null);
            var index = 0;
            var resultValues = new string[Configs.Current.Children.Count];
            foreach (var column in Configs.Current.Children.OfType<ReportConfigColumn>())
            {
                var columnType = column.GetType(type);
                // A column with no format for this type is skipped without advancing index, so
                // with three columns and the middle one skipped the result is [first, third,
                // null].
                if (columnType?.Format is null)
                    continue;
                // The format is a composite format over the field values: if Name (order 0) is Box
                // and Weight (order 1) is 5, then {0}: {1} kg gives Box: 5 kg.
                var sa = string.Format(columnType.Format, values);
                resultValues[index] = sa;
                index++;
            }

            return resultValues;
        }

        #endregion

        #region Методы для сохранения/загрузки конфигурации

        internal void Clear() => Data.Clear();

        public ReportConfig CreateConfig()
        {
            return new ReportConfig();
        }

        public ReportConfigColumn CreateColumn()
        {
            // The column gets one type entry per known data type, named after it so that
            // LoadConfig can match it; formats stay unset and the column is not attached to a
            // configuration.
            var item = new ReportConfigColumn();
            foreach (var type in DataType.Children.OfType<ReportDataType>())
            {
                var reportConfigColumnType = new ReportConfigColumnType
                                             {
                                                     DataType = type,
                                                     Text = type.Text
                                             };
                item.Children.Add(reportConfigColumnType);
            }

            return item;
        }

        public void SaveConfig(string path)
        {
            try
            {
                var settings = new XmlWriterSettings {Indent = true};
                using (var writer = XmlWriterWrapper.Create(path, settings))
                {
                    // Errors from here on, this check included, are only logged below, so the
                    // caller is not told that saving failed.
                    Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));
                    writer.WriteStartDocument();
                    writer.WriteStartElement(ConfigsTag);
                    foreach (var config in Configs.Children.OfType<ReportConfig>())
                    {
                        writer.WriteStartElement(ConfigTag);
                        // Only the current configuration carries this attribute, which LoadConfig
                        // reads to restore the selection.
                        if (config == Configs.Current)
                            writer.WriteAttributeString(CurrentConfigTag, "1");
                        writer.WriteElementString(ConfigNameTag, config.Text);
                        foreach (var column in config.Children.OfType<ReportConfigColumn>())
                        {
                            writer.WriteStartElement(ColumnTag);
                            writer.WriteElementString(ColumnNameTag, column.Text);
                            foreach (var type in column.Children.OfType<ReportConfigColumnType>())
                            {
                                writer.WriteStartElement(ColumnTypeTag);
                                writer.WriteElementString(ColumnTypeNameTag, type.Text);
                                writer.WriteElementString(ColumnTypeFormatTag, type.Format);
                                writer.WriteEndElement();
                            }

                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        public void LoadConfig(string path)
        {
            try
            {
                // Configurations are dropped before reading, so a failure part way through keeps
                // only what was read before it; for example, a missing name element throws, and
                // the error is logged.
                Configs.Children.Clear();
                Configs.Current = null;
                var document = new XmlDocument();
                document.Load(path);
                var xmlNodeList = document.DocumentElement?.SelectNodes(ConfigTag);
                if (xmlNodeList is null)
                    return;
                foreach (XmlElement node in xmlNodeList)
                {
                    var config = CreateConfig();
                    var configNameNode = node[ConfigNameTag];
                    config.Text = configNameNode.InnerText;
                    config.Parent = Configs;
                    // When several configurations are marked as current, the last one wins; when
                    // none is, Current stays null.
                    if (node.GetAttribute(CurrentConfigTag) == "1")
                        Configs.Current = config;
                    var selectNodes = node.SelectNodes(ColumnTag);
                    foreach (XmlElement item in selectNodes)
                    {
                        var column = new ReportConfigColumn();
                        var columnNameNode = item[ColumnNameTag];
                        column.Text = columnNameNode.InnerText;
                        column.Parent = config;
                        var columnTypeNodes = item.SelectNodes(ColumnTypeTag);
                        foreach (XmlElement columnTypeNode in columnTypeNodes)
                        {
                            var columnType = new ReportConfigColumnType();
                            var columnTypeNameNode = columnTypeNode[ColumnTypeNameTag];
                            columnType.Text = columnTypeNameNode.InnerText;
                            var columnTypeFormatNode = columnTypeNode[ColumnTypeFormatTag];
                            columnType.Format = columnTypeFormatNode.InnerText;
                            // A type entry joins the column only when its name matches a known
                            // data type; otherwise it is created but never attached, and its
                            // format is lost.
                            foreach (var type in DataType.Children.OfType<ReportDataType>())
                            {
                                if (type.Text != columnType.Text)
                                    continue;
                                columnType.DataType = type;
                                columnType.Parent = column;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        #endregion
    }
}
