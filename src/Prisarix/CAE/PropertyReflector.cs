/*
 * Finds the public properties of a type that carry both a visible TProp attribute and a
 * TReportOrder attribute. It lists them in ascending Order. For example, properties with orders 3
 * and 1 come out as the order-1 property first.
 */
using JetBrains.Annotations;
using Prisarix.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.CAE
{
    /// <summary>
    /// Определяет свойства типа
    /// </summary>
    /// <typeparam name="TProp"></typeparam>
    /// <typeparam name="TReportOrder"></typeparam>
    public sealed class PropertyReflector<TProp, TReportOrder>
        where TProp : ItemAttribute
        where TReportOrder : ReportOrderAttribute
    {
        /// <summary>
        /// Свойства
        /// </summary>
        [PublicAPI]
        public IReadOnlyList<ReportProperty<TProp>> Properties { get; }

        /// <summary>
        /// Конструктор с заданием типа
        /// </summary>
        /// <param name="type"></param>
        public PropertyReflector(Type type)
        {
            var infos = type.GetProperties();
            var propertyDictionary = new SortedList<int, ReportProperty<TProp>>();

            foreach (var info in infos)
            {
                Guard.ThrowIf.Variable.IsNull(info, "propertyInfo");

                var propertyAttribute = GetPropertyAttribute<TProp>(info);
                var reportOrderAttr = GetPropertyAttribute<TReportOrder>(info);

                // A property that lacks either attribute, or whose TProp attribute is not Visible,
                // is skipped.
                if (propertyAttribute != null && reportOrderAttr != null && propertyAttribute.Visible)
                {
                    // SortedList keys must be unique, so two listed properties with the same Order
                    // make Add throw an ArgumentException.
                    propertyDictionary.Add(
                        reportOrderAttr.Order,
                        new ReportProperty<TProp>(propertyAttribute, info));
                }
            }

            Properties = propertyDictionary.Select(element => element.Value).ToList();
        }

        private TAttr GetPropertyAttribute<TAttr>(PropertyInfo propertyInfo) where TAttr : Attribute
        {
            var attributes = (TAttr[])propertyInfo.GetCustomAttributes(typeof(TAttr), true);

            // When several attributes of the type are present, only the first one returned is
            // used.
            return attributes.Length == 0 ? (null) : (attributes.First());
        }
    }
}
