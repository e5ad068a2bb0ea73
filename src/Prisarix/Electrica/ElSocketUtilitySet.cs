/*
 * Defines a socket utility set whose display name is localized at construction. It tells its base
 * class which catalog types it may contain and which catalog set type it maps to.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Objects.Sets;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica
{
    [UgoType(3090, Text = "ElSocketUtilitySet", Version = 3)]
    public sealed class ElSocketUtilitySet : AcadUtilitySet
    {
        public const int Version = 3;

        public ElSocketUtilitySet(IAcadNet net)
            : base(net)
        {
            Name = LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.ElSocketUtilitySetText);
        }

        /// <summary>
        /// A new list is built on each call, so callers may change it. The set accepts material
        /// utilities, socket utilities and material utility sets.
        /// </summary>
        public override List<Type> GetUtilityTypes()
        {
            return new List<Type>
                   {
                       typeof(DbCaeMaterialUtility),
                       typeof(DbElSocketUtility),
                       typeof(DbCaeMaterialUtilitySet)
                   };
        }

        public override Type GetDbUtilitySetType()
        {
            return typeof(DbElSocketUtilitySet);
        }
    }
}
