/*
 * Supplies candidate lighting-type strings for a field editor. The list of values is the enum
 * titles plus the values already in the current field, and the standard values are the enum titles
 * alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    public sealed class EnvironmentLightingTypeValueListConverter : DbCurrentFieldValueListConverter<String>
    {
        protected override List<String> GetValues(Object obj)
        {
            // The HashSet drops duplicates between the enum titles and the stored values. Its
            // default comparer is case-sensitive, so "LL" and "ll" are both kept.
            var dictinctList = new HashSet<String>(Prisarix.Reflection.EnumManager.GetEnumManager(typeof(EnvLightingTypeEnum)).Values.Select(v => v.Title));
            dictinctList.AddRange(base.GetValues(obj));
            // Strips null, empty and whitespace-only entries from either source.
            var result = dictinctList.Where(v => !String.IsNullOrWhiteSpace(v)).ToList();
            // Sorting is needed because HashSet order is unspecified.
            CollectionUtills.InsertionSort(result);
            return result;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Unlike GetValues, values already stored in the database are left out here.
            var list = Prisarix.Reflection.EnumManager.GetEnumManager(typeof(EnvLightingTypeEnum)).Values.Select(v => v.Title).ToList();
            CollectionUtills.InsertionSort(list);
            return new StandardValuesCollection(list);
        }
    }
}
