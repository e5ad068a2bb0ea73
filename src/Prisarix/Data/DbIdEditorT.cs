/*
 * Edits an integer id property by letting the user pick an object of type T from a data source and
 * returning that object's Id. The IModalEditor entry point works from a custom type descriptor and
 * can narrow the choice with a filter method found on the edited object. The UITypeEditor override
 * always shows the unfiltered selection and falls back to the base editor. Both log and swallow
 * exceptions and then keep the old value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;

namespace Prisarix.Data
{
    public sealed class DbIdEditorT<T> : UITypeEditor, IModalEditor where T : class
    {
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor
            , PropertyDescriptor propertyDescriptor, object value)
        {
            try
            {
                var owner = customTypeDescriptor.GetPropertyOwner(propertyDescriptor);

                var lbdSource =
                    DataSourceProviderHelper.GetDataSource(customTypeDescriptor, propertyDescriptor, typeof(T));
                if (lbdSource == null)
                    return value;

                var itemOwner = owner as IItemObject;
                Predicate<T> filter = null;
                // The filter is found by naming convention: for a property "ParentId" the edited
                // object's "ParentIdFilter" method is used, whether static or instance, public or
                // not.
                if (itemOwner?.Object != null)
                {
                    var method = GetFilterMethod(itemOwner.Object, propertyDescriptor.Name);
                    if (method != null)
                    {
                        object instance = method.IsStatic ? null : itemOwner.Object;
                        // With throwOnBindFailure false, a method whose signature does not fit
                        // Predicate<T> gives null, so the unfiltered selection is shown instead.
                        filter = Delegate.CreateDelegate(typeof(Predicate<T>), instance, method, false) as Predicate<T>;
                    }
                }

                // A value that is not an int, such as null, passes -1 as the current id; the
                // filtered path does not pass the current id at all.
                int id = value is int ? (int) value : -1;
                var result = filter is null
                    ? lbdSource.UserSelect<T>(id)?.Id
                    : lbdSource.UserSelect(filter)?.Id;

                // If the user selects nothing, Id is null and the old value is kept.
                return result ?? value;
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }

            return value;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                var lbdSource = DataSourceProviderHelper.GetDataSource(context, typeof(T)) as IDataSource;
                if (lbdSource == null)
                    return base.EditValue(context, provider, value);
                int id = value is int ? (int) value : -1;
                var result = lbdSource.UserSelect<T>(id)?.Id;
                return result ?? base.EditValue(context, provider, value);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
            return base.EditValue(context, provider, value);
        }

        /// <summary>
        /// Modal makes the property grid offer a button that opens EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        private MethodInfo GetFilterMethod(object inst, string propertyName)
        {
            string methodName = propertyName + "Filter";
            // If the type has overloads with this name, GetMethod throws AmbiguousMatchException;
            // EditValue catches it, logs it and returns the old value.
            return inst.GetType().GetMethod(methodName, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
    }
}
