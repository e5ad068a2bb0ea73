using System;

namespace Prisarix.Kit.RectPropertyControl
{
    /// <summary>
    /// Показывает в контроле со свойствами прямоугольник (вкладку) самого объекта класса рядом
    /// с прямоугольниками его дочерних элементов; без атрибута вкладки есть только у дочерних.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ShowTabOnRectControlAttribute : Attribute
    {
    }
}
