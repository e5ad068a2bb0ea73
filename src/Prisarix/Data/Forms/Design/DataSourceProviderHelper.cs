/*
 * Two extension overloads find the data source for a property being edited. Each asks the
 * descriptor for the property owner and unwraps an IItemObject to the object it holds. The
 * overload returns that owner's DataSource when the owner is an IDataSourceProvider, and otherwise
 * falls back to AddIn.GetActiveSource for the given type.
 */
using Prisarix.Reflection;

using System.ComponentModel;

namespace Prisarix.Data.Forms.Design;

public static class DataSourceProviderHelper
{
  public static IDataSource GetDataSource(this ITypeDescriptorContext context, System.Type type)
  {
    // If the context instance is not a descriptor, propertyOwner stays null and the active source
    // for the type is used.
    object? propertyOwner = (context.Instance as System.ComponentModel.ICustomTypeDescriptor)?.GetPropertyOwner(context.PropertyDescriptor);

    if (propertyOwner is IItemObject io)
      propertyOwner = io.Object;

    if (propertyOwner is not IDataSourceProvider dataSourceProvider)
      return AddIn.GetActiveSource(type);

    return dataSourceProvider.DataSource;
  }

  public static IDataSource GetDataSource(this ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, System.Type type)
  {
    object? propertyOwner = customTypeDescriptor.GetPropertyOwner(propertyDescriptor);

    if (propertyOwner is IItemObject io)
      propertyOwner = io.Object;

    if (propertyOwner is not IDataSourceProvider dataSourceProvider)
      return AddIn.GetActiveSource(type);

    return dataSourceProvider.DataSource;
  }
}
