/*
 * Supplies the display text for a graph-name property in a property grid, including when several
 * objects are edited together. ConvertTo unwraps the edited objects and asks the T provider for
 * each object's graph name. It shows that name when all objects agree, and otherwise shows the
 * stored value. ConvertFrom returns the input unchanged. The provider is created once for each
 * converter instance.
 */
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Prisarix.Reflection;

namespace Prisarix.Studio.GraphEditor
{
  public sealed class GraphPropertyConverter<T> : TypeConverter
    where T : class, IGraphNameProvider, new()
  {
    private readonly T _graphNameProvider = new T();
    public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
    {
      if (sourceType == typeof(string))
        return true;
      return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
    {
      if (destinationType == typeof(string))
        return true;
      return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Unwraps context.Instance in a fixed order: the first item of a non-empty list, then the
    /// property owner from a custom descriptor, then the inner Object of an IItemObject.
    /// </summary>
    private static System.Type GetObjectType(ITypeDescriptorContext context)
    {
      object obj = context.Instance;
      if (obj is IList list && list.Count > 0)
        obj = list[0];
      if (obj is ICustomTypeDescriptor descriptor)
        obj = descriptor.GetPropertyOwner(context.PropertyDescriptor);
      if (obj is IItemObject)
        obj = ((IItemObject) obj).Object;
      return obj.GetType();
    }

    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
    {
      // A null value shows as empty text. Any non-string value shows the literal text "Error",
      // whatever the destination type.
      if (value == null)
        return string.Empty;
      if (value.GetType() != typeof(string))
        return "Error";
      if (destinationType == typeof(string))
      {
        System.Type type = GetObjectType(context);
        if (type == null)
          return string.Empty;
        List<object> objs = ObjectTypeDescriptor.GetEditedObjects(context.Instance as ICustomTypeDescriptor);
        if (objs.Count == 0)
          return string.Empty;
        // The first object's graph name is the reference. For example, names "A","A" display "A",
        // but "A","B" fall back to the stored value.
        string graphName = _graphNameProvider.GetGraphName(objs[0]);
        foreach (object o in objs)
          if (graphName != _graphNameProvider.GetGraphName(o))
          {
            // Null or empty is reported as string.Empty, and any other text is returned as is.
            if (string.IsNullOrEmpty((string) value))
              return string.Empty;
            return value;
          }
        return graphName;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      return value;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }
  }
}
