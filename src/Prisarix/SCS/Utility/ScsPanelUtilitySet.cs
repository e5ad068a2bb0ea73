/*
 * Defines the utility kit for panels, named from a localized string when created.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Objects.Sets;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.Utility

{
    [UgoType(2067, Text = "ScsPanelUtilitySet", Version = 3)]
    public sealed class ScsPanelUtilitySet : AcadUtilitySet
    {
        public new const int Version = 3;


        public ScsPanelUtilitySet(IAcadNet net) : base(net)
        {
            Name = WireCommonLocalizationDictionary.UtilityKitForPanels.GetLocalizedString();
        }

        public override List<Type> GetUtilityTypes()
        {
            // A panel kit may hold panel utility units and general material utilities; each call
            // builds a new list, and GetDbUtilitySetType names the database set type that backs
            // the kit.
            return new List<Type>
            {
                typeof (DbScsPanelUtilityUnit),
                typeof (DbCaeMaterialUtility)
            };

        }

        public override Type GetDbUtilitySetType()
        {
            return typeof (DbScsPanelUtilitySet);
        }
    }
}
