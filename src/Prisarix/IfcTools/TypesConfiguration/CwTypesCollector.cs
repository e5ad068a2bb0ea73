/*
 * Collects the program types that may be given an IFC type. These are types marked with
 * UgoTypeAttribute that implement IBuildingModelObjectProvider or IIfcObjectDataProvider and whose
 * attribute text localizes to a non-empty string. The result is read-only and is used by
 * IfcTypesService as the key set of its mapping.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;

namespace Prisarix.IfcTools.TypesConfiguration
{
    /// <summary>
    /// Класс поиска типов, которым ставятся в соответствие IFC-типы. 
    /// </summary>
    internal sealed class CwTypesCollector
    {
        public ReadOnlyCollection<Type> CollectTypes()
        {
            var ugoTypesWithAttribute = AppDomain.CurrentDomain.LoadTypesWithAttribute(typeof(UgoTypeAttribute));
            List<Type> ugoTypes = new List<Type>();

            foreach (var ugoType in ugoTypesWithAttribute)
            {
                if (typeof(IBuildingModelObjectProvider).IsAssignableFrom(ugoType) || typeof(IIfcObjectDataProvider).IsAssignableFrom(ugoType))
                {
                    // A type whose attribute text localizes to null or an empty string is
                    // excluded, even when it implements one of the interfaces.
                    if (ugoType.GetCustomAttributes(typeof(UgoTypeAttribute), false).FirstOrDefault() is UgoTypeAttribute attribute 
                        && !string.IsNullOrEmpty(LocalizationManager.Localize(attribute.Text)))
                    {
                        ugoTypes.Add(ugoType);
                    }
                }
            }

            return ugoTypes.AsReadOnly();
        }
    }
}
