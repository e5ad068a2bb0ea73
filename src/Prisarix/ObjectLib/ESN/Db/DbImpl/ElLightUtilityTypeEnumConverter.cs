/*
 * Maps stored enum values to text for old data fields. Values is a flat array in which each
 * ElLightUtilityTypeEnum member is followed by its Russian text label; a new array is built on
 * every read.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

public sealed class ElLightUtilityTypeEnumConverter : IDataOldFieldEnumConverter {
    public object[] Values {
        get {
            // Pairs alternate in member, label order; the pairs must stay adjacent for the mapping
            // to hold.
            return new object[] {
                    ElLightUtilityTypeEnum.GRID, "Решетки",
                    ElLightUtilityTypeEnum.BLIND, "Шторки",
                    ElLightUtilityTypeEnum.FILTER, "Светофильтры",
                    ElLightUtilityTypeEnum.PICTOGRAM, "Пиктограммы",
                    ElLightUtilityTypeEnum.STARTER, "Стартеры",
                    ElLightUtilityTypeEnum.PRA, "ПРА"
                };
        }
    }
}
