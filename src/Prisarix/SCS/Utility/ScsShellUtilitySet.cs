/*
 * Defines the utility kit for boards, named from a localized string when created, whose items are
 * shell utilities and general material utilities.
 */
using Prisarix.Acad;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Objects.Sets;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using System;
using System.Collections.Generic;

namespace Prisarix.SCS.Utility
{
    [UgoType(2074, Text = "ScsShellUtilitySet", Version = 3)]
    public sealed class ScsShellUtilitySet : AcadUtilitySet
    {
        public new const int Version = 3;


        public ScsShellUtilitySet(IAcadNet net) : base(net)
        {
            Name = WireCommonLocalizationDictionary.UtilityKitForBoards.GetLocalizedString();
        }

        public override List<Type> GetUtilityTypes()
        {
            // Each call builds a new list, so a caller can change it without affecting the kit;
            // GetDbUtilitySetType names the backing database set type.
            return new List<Type>
            {
                typeof(DbScsShellUtility),
                typeof(DbCaeMaterialUtility)
            };

        }

        public override Type GetDbUtilitySetType()
        {
            return typeof(DbScsShellUtilitySet);
        }
    }
}
