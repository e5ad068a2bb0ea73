/*
 * Turns a collection value into a short localized summary when a string is requested, and keeps
 * the expandable-object behaviour of ExpandableObjectConverter for every other target type.
 * ConvertTo accepts either the collection itself or a CollectionTypeDescriptor wrapping one, and
 * only the item count reaches the text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using Prisarix.CAE.Model.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE.Db.DbDevice
{
    public sealed class DbDwgFilesProvider : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // String is always reported as convertible so that ConvertTo below can produce the
            // summary; other target types get the base converter's answer.
            return (destinationType == typeof(string)) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

            var collectionOfFilesWithStream = value as ICollection;
            if (collectionOfFilesWithStream == null)
            {
                // A value that is not itself a collection may be a descriptor wrapping one, and
                // its Collection is then counted instead.
                var descriptorOfCollectionOfFilesWithStreanm = value as CollectionTypeDescriptor;
                if (descriptorOfCollectionOfFilesWithStreanm != null)
                {
                    collectionOfFilesWithStream = descriptorOfCollectionOfFilesWithStreanm.Collection;
                }
            }
            // Neither a collection nor a wrapping descriptor, null included, so the base converter
            // builds the string.
            if (collectionOfFilesWithStream == null)
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

            // Only Count is used: a collection of 3 items passes 3 as format argument 0 to the
            // localized format string.
            return string.Format(LocalizationManagerExtension.GetLocalizedString(CaeModelLocalizationDictionary.DbDwgFilesFormat), collectionOfFilesWithStream.Count);
        }
    }
}
