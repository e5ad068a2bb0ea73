/*
 * Turns a collection of ids into display text. Each ReflectionItemObject element holds an int id,
 * which the base converter maps to its object's Text. Identical texts collapse to one; otherwise
 * all texts are joined with "; ".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Data.UI;

public sealed class DbIdListConverter<T> : DbIdConverterWithSelector<T> where T : IObjectTypeSelector
{
    public DbIdListConverter() : this(CwPlatform.ResolveNotNull<IDbIdConverterSelectorResolver>()) { }

    public DbIdListConverter(IDbIdConverterSelectorResolver converterSelectorResolver) : base(converterSelectorResolver) {}
    
    private const char Separator = ';';

    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type? destinationType)
    {
        // Non-collection values pass through unchanged; a null or empty collection gives an empty
        // string before the destination type is checked.
        if (value is not ICollectionTypeDescriptor descriptor)
            return value;
        var list = descriptor.Collection;
        if(list is null || list.Count==0)
            return string.Empty;
        if (destinationType != typeof (string))
            return base.ConvertTo(context, culture, value, destinationType);

        var result = string.Empty;
        var resultList = new List<string>();
        var equals = true;
        foreach (var item in list)
        {
            if (item is not ReflectionItemObject reflectionItemObject)
                continue;
            // The cast throws if the wrapped object is not an int.
            var itemValue = (int)reflectionItemObject.Object;
            var convertValue = base.ConvertTo(context, culture, itemValue, destinationType);
            if (convertValue is not string convertString)
                continue;
            // Turns false as soon as a text not seen before appears after the first one.
            if(resultList.Any() && !resultList.Contains(convertString))
                equals = false;
            resultList.Add(convertString);
        }

        // Texts A, A give "A"; A, B, A give "A; B; A", with repeats kept in the join.
        if (equals)
            return resultList[0];

        for (var i = 0; i < resultList.Count - 1; i++)
            result += resultList[i] + Separator + ' ';
        result += resultList[^1];
        return result;
    }
}
