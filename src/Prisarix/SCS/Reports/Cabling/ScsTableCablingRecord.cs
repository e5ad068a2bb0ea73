/*
 * One row of an extended cabling table; the class attribute names the table, and each property's
 * CablingField attribute gives its localized column caption.
 */
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.SCS.Reports.Cabling
{
    [CablingTable(Text = WireCommonLocalizationDictionary.ТаблицаМагистральнойКабельнойСетиРасширеннаяF406)]
    public sealed class ScsTableCablingRecord
    {   
        [CablingField(Text = WireCommonLocalizationDictionary.НомерКабельнойТрассы)]
        public string SegmentNumber { get; set; }       

        [CablingField(Text = WireCommonLocalizationDictionary.Откуда)]
        public string From { get; set; }
        
        [CablingField(Text = WireCommonLocalizationDictionary.Куда)]
        public string To { get; set; }

        [CablingField(Text = WireCommonLocalizationDictionary.КабельМаркаСечение)]
        public ElWire Wire { get; set; }

        [CablingField(Text = WireCommonLocalizationDictionary.ДлинаКабеляМ)]
        public string WireLength { get; set; }

        [CablingField(Text = WireCommonLocalizationDictionary.КоробНомер)]
        public string Canal { get; set; }

        [CablingField(Text = WireCommonLocalizationDictionary.КоробДлинаМ)]
        public string CanalLength { get; set; }
        
        /// <summary>
        /// Leaves every property null.
        /// </summary>
        public ScsTableCablingRecord()
        {
            
        }
        
        /// <summary>
        /// Fills in only the endpoints; the other five properties stay null until they are
        /// assigned.
        /// </summary>
        public ScsTableCablingRecord(string startPoint, string endPoint)
        {
            From = startPoint;
            To = endPoint;
        }
    }
}
