/*
 * Supplies an object-selector editor with its value by passing each Select call on to the held
 * TechnicalEquip's SelectDisplayReservedStringPrp.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.Electrica
{
    public class DisplayReservedSelector : ISelectObjectEditorSelector
    {
        private readonly TechnicalEquip _technicalEquip;
        public DisplayReservedSelector(TechnicalEquip technicalEquip)
        {
            _technicalEquip = technicalEquip;
        }
        public object Select()
        {
            return _technicalEquip.SelectDisplayReservedStringPrp();
        }
    }
}
