/*
 * Extends the base stamp report data with customer name, customer address and basic mark, and
 * declares the stamp number fields shown in the property grid. GetData first takes the base
 * dictionary, then looks up the current CaeProject through the platform's ICaeApplication service.
 * That lookup decides whether the three extra values come from the project's stamp fields or from
 * this object's own properties. The numbered properties carry only attributes for column mapping,
 * display order, marking and localized text.
 */
using System.Collections.Generic;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Project;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.CAE.StampInfo
{
    /// <summary>
    /// Stamp info that adds customer name, customer address and basic mark to the report data.
    /// </summary>
    public class CaeScsOpsStampInfo : CaeStampInfo
    {
        /// <summary>
        /// The result is the base dictionary for the same reportType plus exactly three added keys:
        /// CUSTOMER_NAME, CUSTOMER_ADDRESS and BASIC_MARK.
        /// </summary>
        public override IDictionary<string, string> GetData(object reportType)
        {
            // The extra keys are added to this dictionary, which is then returned.
            var data = base.GetData(reportType);

            // The service is resolved again on every call, so the project checked is the one that
            // is current when the data is built.
            var caeApp = CwPlatform.ResolveNotNull<ICaeApplication>();
            // prj is null both when no project is open and when the current project's object is
            // not a CaeProject, so both cases take this object's own values.
            var prj = caeApp.CurProject?.Object as CaeProject;

            // When a project is open, its stamp fields replace this object's own values. Otherwise
            // this object's properties are used. Add throws if the base data already holds one of
            // these keys.
            if (prj == null)
            {
                // These values come from this object's CustomerName, CustomerAddress and BasicMark
                // properties.
                data.Add("CUSTOMER_NAME", CustomerName);
                data.Add("CUSTOMER_ADDRESS", CustomerAddress);
                data.Add("BASIC_MARK", BasicMark);
            }
            else
            {
                // The project's stamp values are used even when this object's own properties are
                // set.
                data.Add("CUSTOMER_NAME", prj.StampCustomerName);
                data.Add("CUSTOMER_ADDRESS", prj.StampCustomerAddress);
                data.Add("BASIC_MARK", prj.StampBasicMark);
            }

            return data;
        }

        /// <summary>
        /// PropertyOrder 201 to 207 fixes the display order of these fields. Each ColumnInfo name
        /// is the same as its property name.
        /// </summary>
        [ColumnInfo(Name = "OrganizationNumber")]
        [PropertyOrder(201)]
        [Markable(CaeProjectLocalizationDictionary.КодОрганизацииРазработчика)]
        [Property(Text = CaeProjectLocalizationDictionary.КодОрганизацииРазработчика,
                  Description = CaeProjectLocalizationDictionary.КодОрганизацииРазработчика_ЧетырехбуквенныйКод,
                  Category = PlatformLocalizationDictionary._0232_Параметры)]
        public string OrganizationNumber { get; set; }

        /// <summary>
        /// OrganizationNumber through VolumeNumber each carry a Markable attribute, while BasicMark
        /// does not.
        /// </summary>
        [ColumnInfo(Name = "ProjectNumber")]
        [PropertyOrder(202)]
        [Markable(CaeProjectLocalizationDictionary.КодКлассификационнойХарактеристикиИзделия)]
        [Property(Text = CaeProjectLocalizationDictionary.КодКлассификационнойХарактеристикиИзделия,
                  Description =
                      CaeProjectLocalizationDictionary.КодКлассификационнойХарактеристикиИзделияПоКлассификаторуЕСКД,
                  Category = PlatformLocalizationDictionary._0232_Параметры)]
        public string ProjectNumber { get; set; }

        [ColumnInfo(Name = "ProjectNumberInOrganization")]
        [PropertyOrder(203)]
        [Markable(CaeProjectLocalizationDictionary.ПорядковыйНомерПроекта)]
        [Property(Text = CaeProjectLocalizationDictionary.ПорядковыйНомерПроекта,
                  Description = CaeProjectLocalizationDictionary.ПорядковыйРегистрационныйНомерПроектаВОрганизацииИсполнителе,
                  Category = PlatformLocalizationDictionary._0232_Параметры)]
        public string ProjectNumberInOrganization { get; set; }

        /// <summary>
        /// This property has no Description, unlike most fields here, so its Property attribute
        /// sets only Text and Category.
        /// </summary>
        [ColumnInfo(Name = "ProjectEditionNumber")]
        [PropertyOrder(204)]
        [Markable(CaeProjectLocalizationDictionary.НомерРедакцииПроекта)]
        [Property(Text = CaeProjectLocalizationDictionary.НомерРедакцииПроекта,
                  Category = PlatformLocalizationDictionary._0232_Параметры)]
        public string ProjectEditionNumber { get; set; }

        [ColumnInfo(Name = "ProjectStageInNumber")]
        [PropertyOrder(205)]
        [Markable(CaeProjectLocalizationDictionary.СтадияПроектаВНомере)]
        [Property(Text = CaeProjectLocalizationDictionary.СтадияПроектаВНомере,
                  Description = CaeProjectLocalizationDictionary.УсловноеОбозначениеСтадииПроектированияВГрафе6ПоФорме3ГОСТ21_101_97,
                  Category = PlatformLocalizationDictionary._0232_Параметры)]
        public string ProjectStageInNumber { get; set; }

        /// <summary>
        /// VolumeNumber also has no Description, and at order 206 it is the last Markable field
        /// before BasicMark.
        /// </summary>
        [ColumnInfo(Name = "VolumeNumber")]
        [PropertyOrder(206)]
        [Markable(CaeProjectLocalizationDictionary.НомерТома)]
        [Property(Text = CaeProjectLocalizationDictionary.НомерТома,
                  Category = PlatformLocalizationDictionary._0232_Параметры)]
        public string VolumeNumber { get; set; }

        /// <summary>
        /// BasicMark is the value used for the BASIC_MARK key in GetData when no project is open.
        /// </summary>
        [ColumnInfo(Name = "BasicMark")]
        [PropertyOrder(207)]
        [Property(Text = CaeProjectLocalizationDictionary.МаркаОсновногоКомплекта,
                  Description = CaeProjectLocalizationDictionary.МаркаОсновногоКомплектаРабочихЧертежейПоГОСТ21_101_97__BASIC_MARK_,
                  Category = PlatformLocalizationDictionary._0232_Параметры)]
        public string BasicMark { get; set; }
    }
}
