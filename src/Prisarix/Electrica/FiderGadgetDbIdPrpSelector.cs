/*
 * Lets type-selection code ask a feeder gadget for its DbIdPrpType, read from the wrapped gadget
 * on each SelectType call.
 */
using System;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data.UI;

namespace Prisarix.Electrica
{
    public class FiderGadgetDbIdPrpSelector : IObjectTypeSelector
    {
        private readonly ElFiderGadget _fiderGadget;

        public FiderGadgetDbIdPrpSelector(ElFiderGadget fiderGadget)
        {
            _fiderGadget = fiderGadget;
        }

        public Type SelectType()
        {
            return _fiderGadget.DbIdPrpType;
        }
    }
}
