using Prisarix.Reflection;
using System.Reflection;

namespace Prisarix.CAE
{
    /// <summary>
    /// Свойства
    /// </summary>
    /// <typeparam name="TProp"></typeparam>
    public sealed class ReportProperty<TProp> where TProp : ItemAttribute
    {
        /// <summary>
        /// Атрибут
        /// </summary>
        public TProp PropertyAttribute { get; }

        /// <summary>
        /// Информацие о свойстве
        /// </summary>
        public PropertyInfo PropertyInfo { get; }

        /// <summary>
        /// Конструктор с заданием атрибута и Информации
        /// </summary>
        /// <param name="propertyAttribute"></param>
        /// <param name="propertyInfo"></param>
        public ReportProperty(TProp propertyAttribute, PropertyInfo propertyInfo)
        {
            // Both parts are required; a ReportProperty never holds null.
            Guard.ThrowIf.Argument.IsNull(propertyInfo, nameof(propertyInfo));
            Guard.ThrowIf.Argument.IsNull(propertyAttribute, nameof(propertyAttribute));

            this.PropertyAttribute = propertyAttribute;
            this.PropertyInfo = propertyInfo;
        }
    }
}
