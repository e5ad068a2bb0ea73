/*
 * Marks a type as a schema table, naming its pattern item type.
 */
using System;

namespace Prisarix.Studio.DocCore
{
  public class DocSchemaTableAttribute : Prisarix.Reflection.ItemAttribute
  {
    public Type PatternTableItemType
    {
      get; set;
    }
  }
}
