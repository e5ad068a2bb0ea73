/*
 * Declares one editing call that receives the owner descriptor, the property descriptor and the
 * current value, and returns an object.
 */
using System.ComponentModel;
using Prisarix.Reflection;

namespace Prisarix.Kit.PropertyPage
{
    public interface IModalEditor
    {
        object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value);
    }
}
