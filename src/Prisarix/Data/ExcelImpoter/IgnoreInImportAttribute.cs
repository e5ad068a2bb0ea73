using System;

namespace Prisarix.Data.ExcelImpoter
{
    /// <summary>
    /// Атрибут, который показывает, что данную составляющую
    /// объекта импортирования (поле, свойство) не нужно
    /// учитывать.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class IgnoreInImportAttribute : Attribute
    {
    }
}
