/*
 * Child provider that ignores its argument, even null, and returns a new empty list, so no item
 * gets children.
 */
using System.Collections;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.CAE;

namespace Prisarix.SCS
{
    public class WpDicChildProvider : IChildProvider
    {
        public IList GetChildren(object obj)
        {
            var result = new List<object>();

            return result;
        }
    }
}
