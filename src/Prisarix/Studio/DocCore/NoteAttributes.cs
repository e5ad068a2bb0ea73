/*
 * Attributes for note tables: a schema table attribute with an optional caption, and a marker for
 * note fields.
 */
namespace Prisarix.Studio.DocCore
{
  public sealed class NoteTableAttribute : DocSchemaTableAttribute
  {
    public NoteTableAttribute()
    {
    }

    /// <param name="text">Table caption.</param>
    public NoteTableAttribute(object text)
    {
      Text = text;
    }
  }
  public sealed class NoteFieldAttribute : Prisarix.Reflection.ItemAttribute
  {
  }
}
