/*
 * Builds property-grid toolbar buttons for selected tree items by asking the providers named in
 * attributes on the wrapped object's type. The grid works with item wrappers, while those
 * providers expect the wrapped objects. So the selection is unwrapped before the providers are
 * called, and each button they return is copied so that its click unwraps the grid's selection
 * again before reaching the original button.
 */
using Prisarix.Platform.Platform;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Prisarix.Studio.Core.Solution.Documents
{
    internal sealed class DocumentMenu : IPropertyGridMenuProvider
    {
        private readonly IContainer _container;

        public DocumentMenu(IContainer container)
        {
            Guard.ThrowIf.Argument.IsNull(container, nameof(container));
            _container = container;
        }

        List<PropertyGridButtonCommandItem> IPropertyGridMenuProvider.GetToolStripItems(List<object> objs)
        {
            object mainObj;
            {
                mainObj = objs[0];
                // The first selected object decides which providers apply; if it is not a wrapper,
                // no buttons are returned.
                if (mainObj is not IItemObject)
                {
                    return new List<PropertyGridButtonCommandItem>();
                }
                mainObj = ((IObjectProvider<object>)mainObj).Object;
            }
            List<PropertyGridButtonCommandItem> ret = new List<PropertyGridButtonCommandItem>();
            if (mainObj is null)
            {
                return ret;
            }
            // Only wrapper objects are unwrapped and passed on; other entries in the selection are
            // left out.
            List<object> additObjs = objs
                .OfType<IItemObject>()
                .Select(itemObj => ((IObjectProvider<object>)itemObj).Object)
                .ToList();
            // Attributes are read with inheritance, so providers declared on base classes also
            // contribute; provider types that don't resolve to an IPropertyGridMenuProvider are
            // skipped.
            foreach (PropertyGridMenuProviderAttribute attribute
                in mainObj.GetType().GetCustomAttributes(typeof(PropertyGridMenuProviderAttribute), true))
            {
                IPropertyGridMenuProvider provider = _container.Resolve(attribute.Provider) as IPropertyGridMenuProvider;
                if (provider is null)
                {
                    continue;
                }
                ret.AddRange(provider.GetToolStripItems(additObjs));
            }
            // Each button is handed out as a copy whose Click unwraps the grid's item objects and
            // forwards them to the original button. original gives the lambda its own captured
            // variable for each iteration.
            List<PropertyGridButtonCommandItem> ret2 = new List<PropertyGridButtonCommandItem>();
            foreach (PropertyGridButtonCommandItem item in ret)
            {
                PropertyGridButtonCommandItem copy = item.Copy();
                PropertyGridButtonCommandItem original = item;
                copy.Click += (s, e) => original.InvokeClick(
                    new PropertyGridButtonEventArg(
                        ((IList<object>)e.Objects).OfType<IItemObject>().Select(itemObj => ((IObjectProvider<object>)itemObj).Object).ToList(),
                        e.PropertyGrid
                    )
                );
                ret2.Add(copy);
            }
            return ret2;
        }
    }
}
