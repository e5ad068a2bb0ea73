/*
 * Lets a select-object editor pick technical equipment by forwarding Select to the wrapped
 * ElConsumerDataWrp and returning its result unchanged.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Editors;

namespace Prisarix.ObjectLib.ESN.Equipment.Consumer
{
    public class ElConsumerDataWrpTechEquipmentSelector : ISelectObjectEditorSelector
    {
        private readonly ElConsumerDataWrp _consumerDataWrp;

        public ElConsumerDataWrpTechEquipmentSelector(ElConsumerDataWrp consumerDataWrp)
        {
            // Rejected at construction so Select never dereferences null.
            Guard.ThrowIf.Argument.IsNull(consumerDataWrp, nameof(consumerDataWrp));
            _consumerDataWrp = consumerDataWrp;
        }

        #region ISelectObjectEditorSelector Members

        public object Select()
        {
            return _consumerDataWrp.SelectTechEquipPrp();
        }

        #endregion ISelectObjectEditorSelector Members
    }
}
