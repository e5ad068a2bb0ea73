/*
 * Repeatable class attribute carrying a schema name; one class may list several.
 */
using System;

namespace Prisarix.Studio.DocCore
{
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class DocSubPatternAttribute : Prisarix.Reflection.ItemAttribute
  {
    public string SchemaName
    {
      get; set;
    }
  }
}
