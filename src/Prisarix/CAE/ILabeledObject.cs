/*
 * Declares the labelling properties of an object: a comment, a specification position, and a flag
 * for whether that position is set. Each property is tagged with display text and category keys
 * from the platform localization dictionary, and all three share the same category.
 */
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System;

namespace Prisarix.CAE
{
    public interface ILabeledObject
    {
        [Prisarix.Reflection.PropertyAttribute(Text = PlatformLocalizationDictionary.Комментарий,
            Category = PlatformLocalizationDictionary.ВторостепенныеСвойства)]
        public String Comment
        {
            get;
            set;
        }

        [PropertyAttribute(Text = PlatformLocalizationDictionary.ПозицияВСпецификации,
            Category = PlatformLocalizationDictionary.ВторостепенныеСвойства)]
        public String Marking
        {
            get;
            set;
        }

        [PropertyAttribute(Text = PlatformLocalizationDictionary.ПроставлятьПозициюВСпец,
            Category = PlatformLocalizationDictionary.ВторостепенныеСвойства)]
        public bool IsDoMarking
        {
            get;
            set;
        }
    }
}
