/*
 * Turns an object's public properties into localized name/value records for display. The attribute
 * lookup and ordering are done once, in the constructor through PropertyReflector. Each
 * GetProperties call then reads current values from the given object in that fixed order.
 */
using JetBrains.Annotations;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Platform.Localization;
using System;
using System.Collections.Generic;

namespace Prisarix.CAE
{
    /// <summary>
    /// Получатель свойст обьекта
    /// </summary>
    /// <typeparam name="TProp"></typeparam>
    /// <typeparam name="TReportOrder"></typeparam>
    public sealed class ObjectPropertyExtractor<TProp, TReportOrder>
        where TProp : Reflection.ItemAttribute
        where TReportOrder : ReportOrderAttribute
    {
        private readonly PropertyReflector<TProp, TReportOrder> _propertyReflector;


        public ObjectPropertyExtractor(Type objectType)
        {
            Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));

            this._propertyReflector = new PropertyReflector<TProp, TReportOrder>(objectType);
        }


        public IReadOnlyList<StringPropertyData> GetProperties(
            [NotNull] object objectT)
        {
            Guard.ThrowIf.Argument.IsNull(objectT, nameof(objectT));

            var properties = new List<StringPropertyData>();
            foreach (ReportProperty<TProp> property in this._propertyReflector.Properties)
            {
                var data = new StringPropertyData
                {
                    Name = property.PropertyAttribute.Name,
                    DisplayName = LocalizationManager.Localize((object)property.PropertyAttribute.Text),
                    Category = LocalizationManager.Localize((object)property.PropertyAttribute.Category),
                    Value = property.PropertyInfo.GetValue(objectT)?.ToString() ?? ""
                };

                properties.Add(data);
            }
            return properties;
        }
    }
}
