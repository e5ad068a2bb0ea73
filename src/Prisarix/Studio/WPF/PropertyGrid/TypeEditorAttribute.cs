/*
 * Class-level attribute naming the editor that TypedEditorManager creates for properties of the
 * marked type.
 */
using System;

namespace Prisarix.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// Редакторов класса по умолчанию
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TypeEditorAttribute : Attribute
    {
        public readonly Type EditorType;

        public TypeEditorAttribute(Type editorType)
        {
            EditorType = editorType;
        }
    }
}
