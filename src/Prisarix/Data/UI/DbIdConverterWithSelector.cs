/*
 * Extends DbIdConverter so the data type is picked by a selector of type T, resolved for the
 * unwrapped edited object on each conversion. When the selector returns null, the runtime type of
 * that object is used instead.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Data.UI;

public class DbIdConverterWithSelector<T> : DbIdConverter where T: IObjectTypeSelector
{
    private readonly IDbIdConverterSelectorResolver _converterSelectorResolver;

    /// <summary>
    /// Lets the converter be created without arguments by pulling the resolver from CwPlatform.
    /// </summary>
    public DbIdConverterWithSelector(): this(CwPlatform.ResolveNotNull<IDbIdConverterSelectorResolver>()){}
    
    public DbIdConverterWithSelector(IDbIdConverterSelectorResolver converterSelectorResolver)
    {
        _converterSelectorResolver = converterSelectorResolver;
    }

    protected override Type GetObjectType(ITypeDescriptorContext? context)
    {
        var obj = context!.Instance;
        if (obj is ICustomTypeDescriptor typeDescriptor)
            obj = typeDescriptor.GetPropertyOwner(context.PropertyDescriptor);
        if (obj is IList { Count: > 0 } list)
            obj = list[0];
        if (obj is ICustomTypeDescriptor itemDescriptor)
            obj = itemDescriptor.GetPropertyOwner(context.PropertyDescriptor);
        if (obj is IItemObject itemObject)
            obj = itemObject.Object;

        // A fresh selector is resolved on every call, for the same object the base unwrapping
        // would reach.
        var type = _converterSelectorResolver.GetSelector<T>(obj!).SelectType();
        if (type is not null)
            return type;
        return obj!.GetType();
    }
}
