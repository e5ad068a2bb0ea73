using System;

namespace Prisarix.EBimTools.Attributes
{
    /// <summary>
    /// Атрибут для класса Title, показывает, что класс должен быть серьализованным.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EBimTitleNameAttribute : Attribute
    {
        /// <summary>
        /// Takes no arguments; the attribute only marks a class, so it carries no data.
        /// </summary>
        public EBimTitleNameAttribute()
        {

        }
    }
}
