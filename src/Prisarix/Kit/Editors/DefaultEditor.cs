using System;
using System.Drawing.Design;

namespace Prisarix.Kit.Editors 
{
  /// <summary>
  /// The kind of editor that the property grids look for when a type or a property names no
  /// editor of its own: the editors registered with <c>[Editor(..., typeof(UITypeEditor))]</c>.
  /// </summary>
  public static class DefaultEditor
  {
    /// <summary>
    /// Base type of the editors the grids use, as passed to <see cref="System.ComponentModel.TypeDescriptor.GetEditor(Type, Type)"/>.
    /// </summary>
    public static Type DefaultEditorBaseType { get; } = typeof(UITypeEditor);
  }
}
