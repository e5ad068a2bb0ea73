using System;
using Prisarix.CAE;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.Data.UI;

namespace Prisarix.SCS
{
    /// <summary>
    /// РЎРµР»РµРєС‚РѕСЂ С‚РёРїР° РѕР±СЉРµРєС‚Р° DataBase РґР»СЏ РїСЂРµРґРѕР±СЂР°Р±РѕС‚РєРё РїРѕР»СЏ DbId РѕР±СЉРµРєС‚Р° Uзм
    /// </summary>
    public class ScsUptPanelDbIdPropSelector: IObjectTypeSelector
    {
        /// <summary>
        ///     Р’РѕР·РІСЂР°С‰Р°РµС‚ С‚РёРї РѕР±СЉРµРєС‚Р° DataBase.
        /// </summary>
        public Type SelectType()
        {
            // Yields null when EmptyObjRef is null, so callers must handle a missing type.
            return DbScsSwitchUtpPanel.EmptyObjRef?.GetType();
        }
    }
}
