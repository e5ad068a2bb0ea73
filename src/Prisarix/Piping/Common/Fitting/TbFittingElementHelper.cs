/*
 * Translates between fitting element types, their localized names, database record types and pipe
 * joint types. The static constructor fills Types once with a name for every enum value, taken
 * from the DataTypeAttribute of the mapped record type, and the name lookups in both directions go
 * through that table. The record-type and joint mappings are fixed switches and if-chains.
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
    public static class TbFittingElementHelper
    {
        public static readonly Dictionary<TbFittingElementType, string> Types;

        static TbFittingElementHelper()
        {
            // Every enum value gets an entry; values without a record type or attribute get the
            // unknown-type text.
            Types = new Dictionary<TbFittingElementType, string>();
            foreach (TbFittingElementType type in Enum.GetValues(typeof(TbFittingElementType)))
            {
                Types.Add(type, RetriveTypeName(type));
            }
        }

        /// <summary>
        /// Вернет имя по его энуму.
        /// </summary>
        public static string GetTypeNameByEnum(TbFittingElementType key)
        {
            string value;
            // Falls back to the unknown-type text for a key missing from the table.
            if (Types.TryGetValue(key, out value))
                return value;
            return CAE.Localization.CaeProjectLocalizationDictionary.НеизвестныйТип.GetLocalizedString();
        }

        public static TbFittingElementType GetEnumByTypeName(string name)
        {
            // Linear search of the table; if several entries share a name, the first one met wins,
            // and no match gives None.
            foreach (KeyValuePair<TbFittingElementType, string> entry in TbFittingElementHelper.Types)
                if (entry.Value == name)
                    return entry.Key;

            return TbFittingElementType.None;
        }

        public static Type GetDbTypeByEnum(TbFittingElementType fittingType)
        {
            // Reducer maps to DbMuff; None and any unlisted value give null.
            switch (fittingType)
            {
                case TbFittingElementType.None:
                    return null;
                case TbFittingElementType.Elbow:
                    return typeof(DbElbow);
                case TbFittingElementType.Tee:
                    return typeof(DbTee);
                case TbFittingElementType.Cross:
                    return typeof(DbCross);
                case TbFittingElementType.CrossBiplanar:
                    return typeof(DbCrossBiplanar);
                case TbFittingElementType.Gag:
                    return typeof(DbGag);
                case TbFittingElementType.Reducer:
                    return typeof(DbMuff);
                default:
                    return null;
            }
        }

        public static TbFittingElementType GetEnumByDbType(Type dbIdType)
        {
            // Inverse of GetDbTypeByEnum by exact type equality, so a derived record type or null
            // gives None.
            if (dbIdType == typeof(DbElbow))
            {
                return TbFittingElementType.Elbow;
            }

            if (dbIdType == typeof(DbTee))
            {
                return TbFittingElementType.Tee;
            }

            if (dbIdType == typeof(DbCross))
            {
                return TbFittingElementType.Cross;
            }

            if (dbIdType == typeof(DbCrossBiplanar))
            {
                return TbFittingElementType.CrossBiplanar;
            }

            if (dbIdType == typeof(DbGag))
            {
                return TbFittingElementType.Gag;
            }

            if (dbIdType == typeof(DbMuff))
            {
                return TbFittingElementType.Reducer;
            }

            return TbFittingElementType.None;
        }

        /// <summary>
        /// Вернет значение по типу для фитинга.
        /// </summary>
        public static string RetriveTypeName(TbFittingElementType cType)
        {
            Type type = TbFittingElementHelper.GetDbTypeByEnum(cType);
            if (type == null)
                return CAE.Localization.CaeProjectLocalizationDictionary.НеизвестныйТип.GetLocalizedString();
            // Only the first DataTypeAttribute, searched with inheritance, supplies the text,
            // which is read through ItemAttribute and localized.
            object[] attributes = type.GetCustomAttributes(typeof(DataTypeAttribute), true);
            if (attributes.Length == 0)
                return CAE.Localization.CaeProjectLocalizationDictionary.НеизвестныйТип.GetLocalizedString();
            return LocalizationManager.Localize(((ItemAttribute)(DataTypeAttribute)attributes[0]).Text);
        }

        public static TbFittingElementType GetFittingEnumByJointEnum(PipeJointType jointType)
        {
            // Muff joints become reducers; joint types not listed map to None.
            switch (jointType)
            {
                case PipeJointType.Elbow:
                    return TbFittingElementType.Elbow;
                case PipeJointType.Tee:
                    return TbFittingElementType.Tee;
                case PipeJointType.Cross:
                    return TbFittingElementType.Cross;
                case PipeJointType.CrossBiplanar:
                    return TbFittingElementType.CrossBiplanar;
                case PipeJointType.Gag:
                    return TbFittingElementType.Gag;
                case PipeJointType.Muff:
                    return TbFittingElementType.Reducer;
                default:
                    return TbFittingElementType.None;
            }
        }
    }
}
