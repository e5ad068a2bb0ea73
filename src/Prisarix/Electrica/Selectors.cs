/*
 * Supplies the selectors that catalogue-id editors use: two report which database record type to
 * browse, via the type of that record's empty object, and one defers picking to an ElLoadingEq.
 */
using System;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica
{
    public class ShieldingUnitDbIdSelector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            return DbElShieldingUnit.EmptyObjRef.GetType();
        }
    }
    public class RactivePowerDbIdSelector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            return DbElCompensatorReactivePower.EmptyObjRef.GetType();
        }
    }
    public class TechEquipPrpSelector : ISelectObjectEditorSelector
    {
        private readonly ElLoadingEq _elLoading;

        public TechEquipPrpSelector(ElLoadingEq elLoading)
        {
            _elLoading = elLoading;
        }
        public object Select()
        {
            // The choice is delegated entirely to the loading object given to the constructor.
            return _elLoading.SelectTechEquipPrp();
        }
    }
}
