/*
 * Base class holding a mutable list of text widgets with lookup by name. The indexer scans the
 * list in order and returns the first widget with that name. If none matches, it throws
 * ArgumentOutOfRangeException with the name as the parameter name.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica
{
    public class SchemaTextWidgetCollectionProvider
    {
        public SchemaTextWidget this[string widgetName]
        {
            get
            {
                foreach (var w in TextWidgets)
                {
                    if (w.WidgetName == widgetName)
                    {
                        return w;
                    }
                }

                throw new ArgumentOutOfRangeException(widgetName);
            }
        }

        [ItemPropertySerializable]
        public List<SchemaTextWidget> TextWidgets { get; set; } = new List<SchemaTextWidget>();
    }
}
