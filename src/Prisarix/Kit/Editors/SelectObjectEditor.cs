using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Kit.Editors 
{
  /// <summary>
  /// Modal property editor that lets a selector pick the new value. The selector is made by the
  /// container for each edit: constructor parameters that fit the edited object (or its item-object
  /// wrapper) get it, the others are resolved from the container. A null selection keeps the old
  /// value.
  /// </summary>
  /// <typeparam name="TSelector">The selector that asks the user.</typeparam>
  public class SelectObjectEditor<TSelector> : UITypeEditor, IModalEditor
    where TSelector : ISelectObjectEditorSelector
  {
    public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
    {
      return Select(customTypeDescriptor?.GetPropertyOwner(propertyDescriptor), value);
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      // With several objects selected the first one is edited.
      var owner = context?.Instance is ICustomTypeDescriptor typeDescriptor
        ? ObjectTypeDescriptor.GetEditedObjects(typeDescriptor).FirstOrDefault()
        : context?.Instance;
      return Select(owner, value);
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    private static object Select(object owner, object value)
    {
      // Both the wrapper and the wrapped object are offered, so the selector's constructor can
      // take either.
      var args = owner is IItemObject itemObject
        ? new[] { owner, itemObject.Object }
        : new[] { owner };
      var selector = CwPlatform.ResolveNotNull<IContainer>().Resolve<TSelector>(args);
      return selector.Select() ?? value;
    }
  }
}
