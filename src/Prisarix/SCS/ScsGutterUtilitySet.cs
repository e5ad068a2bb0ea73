/*
 * Utility set that ScsGutterPost names as its personal utility type. It is titled with the
 * localized cable gutter post text and allows gutter bolting, material utility sets and material
 * utilities. DbScsGutterUtilitySet is its database set type.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Objects.Sets;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
    [UgoType(2066, Version = Version, Text = "ScsGutterUtilitySet")]
    public class ScsGutterUtilitySet : AcadUtilitySet
    {
        public const int Version = 3;

        public ScsGutterUtilitySet(IAcadNet net) : base(net)
        {
            Name = WireCommonLocalizationDictionary.zCableGutterPost_Text.GetLocalizedString();
        }

        /// <summary>
        /// A new list is built on each call, so a caller that changes it does not affect later
        /// results.
        /// </summary>
        public override List<Type> GetUtilityTypes()
        {
            return new List<Type>
            {
                typeof (DbScsGutterBolting),
                typeof (DbCaeMaterialUtilitySet),
                typeof (DbCaeMaterialUtility)
            };
        }

        /// <summary>
        /// ScsGutterPost.DbUtilityIdType gets this type by creating a set instance through the
        /// object factory.
        /// </summary>
        public override Type GetDbUtilitySetType()
        {
            return typeof (DbScsGutterUtilitySet);
        }
    }
}
