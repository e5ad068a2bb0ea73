/*
 * Narrows RtmViewRecord for another table layout. The nominal-power cell shows "-" for unused
 * rows, and the Ki, KiPn, KiPnTg, n*p^2 and Qp columns always return empty. RtmLtViewResult, which
 * derives from this class, fills those columns again.
 */
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
    public class RtmLtViewRecord : RtmViewRecord
    {
        [ColumnInfo(Name = "PnPrp", Text = ElectricaCalcLocalizationDictionary.Рном_кВт, ColumnNumber = 3, Width = 8)]
        public override string PnPrp
        {
            get
            {
                // The unused check runs first, so an unused row shows "-" even when Pn is zero,
                // where RtmViewRecord alone would give an empty cell.
                if (!IsUsed) return "-";
                return base.PnPrp;
            }
        }

        [ColumnInfo(Name = "KiPrp", Text = ElsLocalizationDictionary.Ки_о_е_, ColumnNumber = 4, Width = 8)]
        public override string KiPrp => string.Empty;

        [ColumnInfo(Name = "KiPnPrp", Text = ElectricaCalcLocalizationDictionary.KиPрном_кВт, ColumnNumber = 6, Width = 8)]
        public override string KiPnPrp => string.Empty;

        [ColumnInfo(Name = "KiPnTgPrp", Text = ElectricaCalcLocalizationDictionary.KиPрномtg_кВт300, ColumnNumber = 7, Width = 8)]
        public override string KiPnTgPrp => string.Empty;

        [ColumnInfo(Name = "Nps2Prp", Text = "n*p^2", ColumnNumber = 8, Width = 8)]
        public override string Nps2Prp => string.Empty;

        [ColumnInfo(Name = "QpPrp", Text = "Qp", ColumnNumber = 12, Width = 8)]
        public override string QpPrp => string.Empty;
    }
}
