/*
 * Defines a serializable utility set for cabinets. Its default name is localized when it is
 * constructed, and its allowed utility kinds are the shell utility and the CAE material utility.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    [ItemSerializable]
    [DataType(Text = WireCommonLocalizationDictionary.КомплектацииМонтажныхШкафов,
        Category = PlatformLocalizationDictionary.КомплектацииШкафов, Application = new[] { ApplicationTypeEnum.SCS })]
    public sealed class DbScsShellUtilitySet : DbUtilitySet
    {
        public DbScsShellUtilitySet()
        {
            Name = WireCommonLocalizationDictionary.КомплектацияШкафа.GetLocalizedString();
        }

        public override List<System.Type> GetUtilityTypes()
        {
            // A new list is built on every call, so a caller that modifies it does not affect
            // later results.
            return new List<System.Type> {typeof(DbScsShellUtility), typeof(DbCaeMaterialUtility)};
        }
    }
}
