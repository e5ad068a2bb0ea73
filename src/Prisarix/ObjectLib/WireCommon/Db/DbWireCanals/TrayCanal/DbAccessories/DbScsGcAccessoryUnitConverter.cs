/*
 * Walks every data object of a typed source and skips any whose object is not a
 * DbScsGcAccessoryUnit. It saves each match back after forcing its AccessoryType to OTHER,
 * whatever it was before.
 */
using System;
using Prisarix.Data;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories
{
    /// <summary>
    /// Конвертер для базы данных аксессуаров лотков
    /// </summary>
    public sealed class DbScsGcAccessoryUnitConverter : IDbConverter
    {
        /// <inheritdoc />
        public void Convert(IDataTypedSource dataTypedSource)
        {
            foreach (var iDataObject in dataTypedSource.DataObjects)
            {
                var acc = iDataObject.Object as DbScsGcAccessoryUnit;
                if (acc is null)
                {
                    continue;
                }
                // Assigning the property to itself passes the current text through its
                // SetCategoryChangedValue setter before the object is saved. AccessorySelectType
                // is written back unchanged in the same way.
                acc.DbOtherName = acc.DbOtherName;
                acc.AccessorySelectType = acc.AccessorySelectType;
                acc.AccessoryType = DbGcMsAccesoryType.OTHER;
                iDataObject.SaveObject(acc);
            }
        }

        /// <inheritdoc />
        public int PriorityLevel => 0;
    }
}
