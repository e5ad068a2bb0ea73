/*
 * Name/value pair used as a text substitution: SchemaDwgMaker replaces "<WidgetName>" in block
 * texts with WidgetValue. The name is fixed at construction, and the value can change and defaults
 * to an empty string.
 */
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica
{
    [ItemSerializable]
    public class SchemaTextWidget
    {
        public SchemaTextWidget(string widgetName)
            : this(widgetName, string.Empty)
        {
        }

        public SchemaTextWidget(string widgetName, string widgetValue)
        {
            WidgetName = widgetName;
            WidgetValue = widgetValue;
        }

        [ItemPropertySerializable]
        public string WidgetName { get; }

        [ItemPropertySerializable]
        public string WidgetValue { get; set; }
    }
}
