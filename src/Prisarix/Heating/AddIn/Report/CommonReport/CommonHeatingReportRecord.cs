/*
 * Turns heating record objects into three-column report rows by reflection. The extractor takes
 * every record from a container and reads each record's category attribute as the group name. It
 * then turns each public property into a row. The row caption comes either from a static localized
 * attribute or from a text generator named by a dynamic attribute. The row type and the field and
 * table attributes are what CommonHeatingReport.CreateSchema looks for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Collector;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.Services;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Reflection;
using ItemAttribute = Prisarix.Reflection.ItemAttribute;
using HeatingReDrawableDevice = Prisarix.Heating.Nets.Radiators.HeatingReDrawableDevice;

namespace Prisarix.Heating.AddIn.Report.CommonReport
{
    // Класс записи таблицы общего отчета отопления
    [CommonHeatingReportTableAttribute(Text = HtAddinLocalizationDictionary.ЗаписьОбщегоОтчетаОтопления)]
    public sealed class CommonHeatingReportRecord
    {
        [CommonHeatingTableField(Text = HtAddinLocalizationDictionary.ГруппаПараметров)]
        public string GroupName { set; get; }

        [CommonHeatingTableField(Text = HtAddinLocalizationDictionary.Параметр)]
        public string Parameter { set; get; }

        [CommonHeatingTableField(Text = HtAddinLocalizationDictionary.Значение)]
        public string Value { set; get; }
    }

    // Класс извлечения записей для таблицы
    public sealed class CommonHeatingReportRecordExtractor
    {
        /// <summary>
        /// The rows of all records are concatenated in the order the container returns the records.
        /// They come back as a non-generic IList for the document builder.
        /// </summary>
        public static IList GetReportRecords(ICommonHeatingRecordContainer container)
        {
            List<CommonHeatingReportRecord> res = new List<CommonHeatingReportRecord>();

            container.GetRecords().ForEach(t => res.AddRange(ProcessRecord(t)));

            return res;
        }

        internal static IEnumerable<CommonHeatingReportRecord> ProcessRecord(object obj)
        {
            List<CommonHeatingReportRecord> result = new List<CommonHeatingReportRecord>();

            Type type = obj.GetType();
            CommonHeatingCategoryAttribute attr =
                type.GetCustomAttributes(typeof(CommonHeatingCategoryAttribute), false).FirstOrDefault()
                    as CommonHeatingCategoryAttribute;

            // A record type without a category attribute still produces rows, only with an empty
            // group name.
            string groupName = attr == null ? string.Empty : LocalizationManager.Localize(attr.Text);

            // Rows follow the order in which reflection returns the properties. A property with
            // neither attribute is skipped, even though its getter has already run at the next
            // step. For example, PipeTypeRecord.TypePipeLabel is read but produces no row.
            foreach (PropertyInfo propertyInfo in type.GetProperties())
            {
                object val = propertyInfo.GetValue(obj, null);

                string param = string.Empty;

                CommonHeatingAttribute internalAttr =
                    propertyInfo.GetCustomAttributes(typeof(CommonHeatingAttribute), false).FirstOrDefault()
                        as CommonHeatingAttribute;

                if (internalAttr != null)
                {
                    param = LocalizationManager.Localize(internalAttr.Text);
                }
                else
                {
                    DynamicCommonHeatingAttribute complexAttr =
                        propertyInfo.GetCustomAttributes(typeof(DynamicCommonHeatingAttribute), false).FirstOrDefault()
                            as DynamicCommonHeatingAttribute;

                    // A property without the dynamic attribute either is dropped here, so it never
                    // reaches the table.
                    if (complexAttr == null)
                    {
                        continue;
                    }

                    // A new generator is created with its parameterless constructor for every such
                    // property. If the type is not an ITextGenerator, the row is still added, with
                    // an empty caption.
                    ITextGenerator generator = Activator.CreateInstance(complexAttr.Type) as ITextGenerator;

                    if (generator != null)
                    {
                        // The generator receives the whole record object, not the property value,
                        // so it can build the caption from other properties.
                        param = generator.GetText(obj);
                    }
                }

                // A null value becomes an empty string. Any other value uses ToString, so numbers
                // are formatted in the current culture.
                result.Add(new CommonHeatingReportRecord
				{
                    GroupName = groupName,
                    Parameter = param,
                    Value = val == null ? string.Empty : val.ToString()
                });
            }

            return result;
        }
    }

    [ItemSerializable]
    public sealed class CommonHeatingTableItem : PatternTableItem
    {
    }

    public sealed class CommonHeatingReportTableAttribute : DocSchemaTableAttribute
    {
        public CommonHeatingReportTableAttribute()
        {
            // Tables marked with this attribute are stored as CommonHeatingTableItem.
            PatternTableItemType = typeof(CommonHeatingTableItem);
        }
    }

    public sealed class CommonHeatingTableFieldAttribute : ItemAttribute
    {
    }
}
