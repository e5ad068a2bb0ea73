/*
 * Declares the lighting equipment set type and a tree control filter bound to it. The set's
 * constructor gives it a localized default name, and GetUtilityTypes lists the two item types a
 * set may hold.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    [DataType(Text = ElsLocalizationDictionary.КомплектацииСветильников, Category = ElsLocalizationDictionary.Комплектации)]
    [ItemSerializable]
    public sealed class DbElLightUtilitySet : DbUtilitySet
    {
        public DbElLightUtilitySet()
        {
            // The name is localized when the object is constructed, so it follows the interface
            // language active at that moment.
            Name = ElsLocalizationDictionary.КомплектацияСветильника.GetLocalizedString();
        }

        /// <summary>
        /// A new list is built on each call, so a caller that changes it does not affect later
        /// results.
        /// </summary>
        public override List<Type> GetUtilityTypes() => new List<Type> { typeof(DbCaeMaterialUtility), typeof(DbElLightUtility) };
    }

    [ShowControlFilter]
    public sealed class DbElLightUtilitySetShowTreeControlFilter : ShowTreeControlFilter
    {
        public DbElLightUtilitySetShowTreeControlFilter() : base(typeof(DbElLightUtilitySet)) { }
    }
}
