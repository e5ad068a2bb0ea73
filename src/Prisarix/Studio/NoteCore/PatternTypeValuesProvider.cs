/*
 * Offers values for a NoteItem property: the categories of the item's siblings. Each distinct
 * category appears once, in the order first met. The item's own category appears only if a sibling
 * shares it, and with no item or no parent the list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Kit;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio.NoteCore
{
    public class PatternTypeValuesProvider : ValueListConverterNonExclusive<NoteItem, string>
    {
        protected override List<string> GetValues(NoteItem notePatternItem)
        {
            var list = new List<string>();
            if (notePatternItem == null)
            {
                return list;
            }

            IItemComposite parent = notePatternItem.Parent;
            if(parent==null)
            {
                return list;
            }

            foreach (IItem item in parent.Children)
            {
                // Comparing by reference skips only this node, and Contains keeps every repeat
                // out, including a repeated null.
                if(item!= notePatternItem && !list.Contains(item.Category))
                {
                    list.Add(item.Category);
                }
            }
            return list;
        }
    }
}
