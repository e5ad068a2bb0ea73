/*
 * Row type for the box-connection table. Every column is a plain string property marked with
 * OpsBoxConnectionTableFieldAttribute, so the values appear in the report exactly as they were
 * set. The class-level attribute links the record to its pattern table item.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.AddIn.Localization;

namespace Prisarix.OPS.Reports
{
    [OpsBoxConnectionTableAttribute(Text = OpsAddinLocalizationDictionary.ЗаписьПодключенияРаспределительныхКоробок)]
    public class OpsBoxConnectionRecord
    {        
        [OpsBoxConnectionTableFieldAttribute(Text = OpsAddinLocalizationDictionary.Коробка)]
        public string BoxName { get; set; }

        [OpsBoxConnectionTableFieldAttribute(Text = OpsAddinLocalizationDictionary.Контакты)]
        public string Contacts { get; set; }

        [OpsBoxConnectionTableFieldAttribute(Text = WireCommonLocalizationDictionary.Ниток)]
        public string Train { get; set; }

        [OpsBoxConnectionTableFieldAttribute(Text = WireCommonLocalizationDictionary.Между)]
        public string From { get; set; }

        [OpsBoxConnectionTableFieldAttribute(Text = WireCommonLocalizationDictionary.И)]
        public string To { get; set; }        
    }
}
