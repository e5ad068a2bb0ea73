/*
 * Gives the same translations as TbFittingElementHelper for TbFittingType, mostly as extension
 * methods on the enum, on strings and on PipeJointType. The static constructor fills Types once
 * from each enum value's record attribute, and the name lookups in both directions use that table.
 * Only Elbow, Tee, Cross and CrossBiplanar have record types here.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Fitting
{
    public static class TbFittingHelper
    {
        public static readonly Dictionary<TbFittingType, string> Types;

        static TbFittingHelper()
        {
            // Each enum value is added; those without a record type share the unknown-type text.
            Types = new Dictionary<TbFittingType, string>();
            foreach (TbFittingType type in Enum.GetValues(typeof(TbFittingType)))
            {
                Types.Add(type, RetriveTypeName(type));
            }
        }

        /// <summary>
        /// Вернет имя по его энуму.
        /// </summary>
        public static string GetTypeNameByEnum(this TbFittingType key)
        {
            string value;
            if (Types.TryGetValue(key, out value))
                return value;
            return CAE.Localization.CaeProjectLocalizationDictionary.НеизвестныйТип.GetLocalizedString();
        }

        public static TbFittingType GetEnumByTypeName(this string name)
        {
            // Works on any string, including null; the first matching entry wins and no match
            // gives None.
            foreach (KeyValuePair<TbFittingType, string> entry in TbFittingHelper.Types)
                if (entry.Value == name)
                    return entry.Key;

            return TbFittingType.None;
        }

        public static Type GetDbTypeByEnum(this TbFittingType fittingType)
        {
            // Only four kinds map to a record type; None and every other value give null.
            switch (fittingType)
            {
                case TbFittingType.None:
                    return null;
                case TbFittingType.Elbow:
                    return typeof(DbElbow);
                case TbFittingType.Tee:
                    return typeof(DbTee);
                case TbFittingType.Cross:
                    return typeof(DbCross);
                case TbFittingType.CrossBiplanar:
                    return typeof(DbCrossBiplanar);
                default:
                    return null;
            }
        }

        public static TbFittingType GetEnumByDbType(Type dbIdType)
        {
            // Exact type comparison; any other type, including null, gives None.
            if (dbIdType == typeof(DbElbow))
            {
                return TbFittingType.Elbow;
            }

            if (dbIdType == typeof(DbTee))
            {
                return TbFittingType.Tee;
            }

            if (dbIdType == typeof(DbCross))
            {
                return TbFittingType.Cross;
            }

            if (dbIdType == typeof(DbCrossBiplanar))
            {
                return TbFittingType.CrossBiplanar;
            }

            return TbFittingType.None;
        }

        /// <summary>
        /// Вернет значение по типу для фитинга.
        /// </summary>
        public static string RetriveTypeName(TbFittingType cType)
        {
            Type type = TbFittingHelper.GetDbTypeByEnum(cType);
            if (type == null)
                return CAE.Localization.CaeProjectLocalizationDictionary.НеизвестныйТип.GetLocalizedString();
            // The text comes from the first DataTypeAttribute found with inheritance and is
            // localized.
            object[] attributes = type.GetCustomAttributes(typeof(DataTypeAttribute), true);
            if (attributes.Length == 0)
                return CAE.Localization.CaeProjectLocalizationDictionary.НеизвестныйТип.GetLocalizedString();
            return LocalizationManager.Localize(((ItemAttribute)(DataTypeAttribute)attributes[0]).Text);
        }

        public static TbFittingType GetFittingEnumByJointEnum(this PipeJointType jointType)
        {
            // Gag and Muff joints, which TbFittingElementHelper maps, are not listed here and give
            // None.
            switch (jointType)
            {
                case PipeJointType.Elbow:
                    return TbFittingType.Elbow;
                case PipeJointType.Tee:
                    return TbFittingType.Tee;
                case PipeJointType.Cross:
                    return TbFittingType.Cross;
                case PipeJointType.CrossBiplanar:
                    return TbFittingType.CrossBiplanar;
                default:
                    return TbFittingType.None;
            }
        }
    }
}
