/*
 * Orders types by ordinal comparison of their full names, putting nulls first; it gives the IFC
 * product list a stable order.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.IfcTools.TypesConfiguration
{
    internal sealed class IfcTypeComparer : IComparer<Type>
    {
        public int Compare(Type x, Type y)
        {
            if (y is null && x is null) return 0;
            if (x is null) return -1;
            if (y is null) return 1;
            return string.CompareOrdinal(x.FullName, y.FullName);
        }
    }
}
