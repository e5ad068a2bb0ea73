/*
 * Gets or sets an instance property by name through reflection, public or not; compiled getters
 * and setters call it when a direct call can't be built. A missing property is ignored on set and
 * reads as null.
 */
using System.Reflection;

namespace Prisarix.Acad.Emit;
public class ObjPropertyAccessor
{
    public static void SetValue(object obj, string prpName, object value)
    {
        PropertyInfo pi = obj.GetType().GetProperty(prpName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.SetProperty);
        pi?.SetValue(obj, value, null);
    }

    public static object GetValue(object obj, string prpName)
    {
        PropertyInfo pi = obj.GetType().GetProperty(prpName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.SetProperty);
        return pi?.GetValue(obj, null);
    }
}
