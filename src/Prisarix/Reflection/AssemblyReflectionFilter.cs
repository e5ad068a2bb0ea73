/*
 * Declares a delegate that produces a value for a reflected property.
 */
using System.Reflection;

using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
   public delegate object GetSubPropertyValue(PropertyInfo propertyInfo);

}
