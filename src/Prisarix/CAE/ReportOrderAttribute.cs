using System;
using JetBrains.Annotations;
using Prisarix.Reflection;

namespace Prisarix.CAE
{
    /// <summary>
    /// Аттрибут указывающий порядок отчёта
    /// </summary>
    public class ReportOrderAttribute : Attribute
    {
        /// <summary>
        /// Порядок
        /// </summary>
        public int Order { get; }

        /// <summary>
        /// Конструктор с заданием порядка
        /// </summary>
        protected ReportOrderAttribute(int order)
        {
            // Only derived attributes can set the order, since the constructor is protected.
            Order = order;
        }
    }
}
