/*
 * Field marker for current tables; all of its behaviour comes from ItemAttribute.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Reports
{
  public class OpsCurrentTableFieldAttribute : ItemAttribute
  {
  }
}
