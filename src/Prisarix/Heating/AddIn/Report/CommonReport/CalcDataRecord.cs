/*
 * Holds the calculated results of one heating network for the common report. Each property with a
 * localized caption becomes one row, and all rows are grouped under the results category. The
 * update command fills the values, and the extractor reads them back by reflection.
 */
using Prisarix.CAE.Localization;
using Prisarix.Heating.Nets.Localization;

namespace Prisarix.Heating.AddIn.Report.CommonReport
{
    /// <summary>
    /// This category caption becomes the group name of every row produced from this record.
    /// </summary>
    [CommonHeatingCategory(Text = CaeProjectLocalizationDictionary.Результаты)]
    internal class CalcDataRecord : ICommonHeatingRecord
    {
        [CommonHeatingAttribute(Text = HtNetsLocalizationDictionary.РазностьНапоровПрисоединяемыхКоллекторовУчетомТепловыделенияПриборов)]
        public double HydralicResistanceDeviceAndHeat { set; get; }

        [CommonHeatingAttribute(Text = HtNetsLocalizationDictionary.МинимальныйНапорДляРегулирующегоПочеркаКольца)]
        public double MinResistance { set; get; }

        [CommonHeatingAttribute(Text = HtNetsLocalizationDictionary.РасходТеплоносителяВПервомКольце)]
        public double FullFlow { set; get; }

        [CommonHeatingAttribute(Text = HtNetsLocalizationDictionary.ОбъемТеплоносителяВСистеме)]
        public double FullVolume { set; get; }

        [CommonHeatingAttribute(Text = HtNetsLocalizationDictionary.ТепловаяМощностьВПервомКольце)]
        public double FullPower { set; get; }
    }
}
