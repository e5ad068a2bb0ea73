/*
 * Represents a named report configuration in the item tree; its Text override keeps the base
 * storage and only adds the Property attribute with name and general-category labels.
 */
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Studio
{
    public class ReportConfig : ItemComposite
    {
        public bool ReadOnly { get; set; }

        [Property(Text = PlatformLocalizationDictionary.Имя, Category = PlatformLocalizationDictionary.Общие)]
        public override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }
    }
}
