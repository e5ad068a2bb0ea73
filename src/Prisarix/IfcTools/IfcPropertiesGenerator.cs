/*
 * Turns an object's string properties into IFC property sets on an IFC object.
 * AddPropertiesToObject gathers the object's own properties and its identification properties and
 * groups them by category. For each category it either reuses a property set already linked to the
 * IFC object under that name, or creates a new set with its relation. Each property then becomes a
 * single-value label property in that set. Any exception during this work is recorded as a
 * localized model error against the object instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.ObjectsStuff.PropertiesGenerator;
using Prisarix.CAE.Project;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using static Prisarix.Common.Guard.ThrowIf;

namespace Prisarix.IfcTools
{
    /// <summary>
    /// Генератор свойств объекта для формата IFC
    /// </summary>
    [Prisarix.Utils.Component]
    internal sealed class IfcPropertiesGenerator : IIfcPropertiesGenerator
    {
        private readonly IAcadObjectStringPropertiesGenerator _propertiesGenerator;
        private readonly IObjectIdentificationPropertiesGenerator _identificationPropertiesGenerator;

        public IfcPropertiesGenerator(
            IAcadObjectStringPropertiesGenerator propertiesGenerator,
            IObjectIdentificationPropertiesGenerator identificationPropertiesGenerator)
        {
            Argument.IsNull(identificationPropertiesGenerator, nameof(identificationPropertiesGenerator));
            Argument.IsNull(propertiesGenerator, nameof(propertiesGenerator));
            _propertiesGenerator = propertiesGenerator;
            _identificationPropertiesGenerator = identificationPropertiesGenerator;
        }

        /// <summary>
        /// Passes Guid.Empty as the model object id when the caller has none.
        /// </summary>
        public void AddPropertiesToObject(IIfcModelDecorator model, IIfcObject ifcObject, object obj, string objectTextId) =>
            AddPropertiesToObject(model, ifcObject, obj, objectTextId, Guid.Empty);

        public void AddPropertiesToObject(IIfcModelDecorator model, IIfcObject ifcObject, object obj, string objectTextId, Guid modelObjectId)
        {
            Argument.IsNull(ifcObject, nameof(ifcObject));

            Argument.IsNull(model, nameof(model));
            // A null obj adds nothing and records no error.
            if (obj == null)
                return;

            try
            {
                // Grouping keeps the order in which categories first appear: properties in
                // categories A, B, A give group A with two entries, then B with one.
                var propSetsData = GetProperties(obj, objectTextId, modelObjectId).GroupBy(p => p.Category);
                var existedSets = GetExistedIfcPropertySets(ifcObject);
                foreach (var propSet in propSetsData)
                {
                    if (!existedSets.TryGetValue(propSet.Key, out var ifcPropertySet))
                        ifcPropertySet = CreateIfcPropertySet(model, ifcObject, propSet.Key);

                    Variable.IsNull(ifcPropertySet, nameof(ifcPropertySet));
                    CreatePropertiesGroup(model, ifcPropertySet, propSet);
                }

            }
            catch (Exception)
            {
                // Properties added to sets before the failure are not removed here.
                model.AddError(PrisarixIfcToolsLocalizationDictionary.ОшибкаСозданияСвойствОбъекта.GetLocalizedString(),
                    obj);
            }

        }
        /// <summary>
        /// Object properties come first, then identification properties; a null objectTextId is
        /// passed on as an empty string, and the result is materialized into a list.
        /// </summary>
        private IReadOnlyList<StringPropertyData> GetProperties(object obj, string objectTextId, Guid modelObjectId)
        {
            var objectProperties = _propertiesGenerator.GetProperties<StringPropertyData>(objectTextId ?? string.Empty, obj);
            var identifyProperties = _identificationPropertiesGenerator.GetProperties(obj, modelObjectId);
            return objectProperties.Concat(identifyProperties).ToList();
        }


        /// <summary>
        /// Maps each property set linked through IsDefinedBy by its name; when two sets share a
        /// name, TryAdd keeps the first one met.
        /// </summary>
        private static Dictionary<string, IIfcPropertySet> GetExistedIfcPropertySets(IIfcObject ifcObject)
        {
            var dictionary = new Dictionary<string, IIfcPropertySet>();
            foreach (var definesByProperty in ifcObject.IsDefinedBy)
            {
                if (definesByProperty.RelatingPropertyDefinition is IIfcPropertySet set)
                    dictionary.TryAdd(set.Name.HasValue ? (string)set.Name.Value : null, set);
            }

            return dictionary;
        }

        private string GetObjectTypeId(object obj)
        {
            var objectTypeData = obj.GetType()
                .GetCustomAttributes(typeof(UgoTypeAttribute), false).FirstOrDefault() as
                UgoTypeAttribute;
            if (objectTypeData == null)
                return null;
            return LocalizationManager.Localize(objectTypeData.Text);
        }


        private static void CreatePropertiesGroup(
            IIfcModelDecorator model,
            IIfcPropertySet ifcPropertySet,
            IEnumerable<StringPropertyData> properties)
        {
            ifcPropertySet.HasProperties.AddRange(properties.Select(p => CreateIfcProperty(model, p)));
        }



        /// <summary>
        /// Creates the property set and the relation that links it to ifcObject, both named and
        /// described by the group and sharing the object's owner history.
        /// </summary>
        private static IIfcPropertySet CreateIfcPropertySet(IIfcModelDecorator model, IIfcObjectDefinition ifcObject,
            string group)
        {
            var ifcPropertySet = model.InstanceFactory.PropertySet (_ => { });
            ifcPropertySet.OwnerHistory = ifcObject.OwnerHistory;
            ifcPropertySet.Name = group;
            ifcPropertySet.Description = group;

            var relDefinesByProperties = model.InstanceFactory.RelDefinesByProperties(_ => { });
            relDefinesByProperties.OwnerHistory = ifcObject.OwnerHistory;
            relDefinesByProperties.Name = group;
            relDefinesByProperties.Description = group;
            relDefinesByProperties.RelatedObjects.Add(ifcObject);
            relDefinesByProperties.RelatingPropertyDefinition = ifcPropertySet;
            return ifcPropertySet;
        }

        /// <summary>
        /// Both name and description are the display name; the string value is stored as an
        /// IfcLabel.
        /// </summary>
        private static IIfcProperty CreateIfcProperty(IIfcModelDecorator model, StringPropertyData property)
        {
            var prop = property;
            var ifcProperty = model.InstanceFactory.PropertySingleValue(_ => { });
            ifcProperty.Name = prop.DisplayName;
            ifcProperty.Description = prop.DisplayName;
            ifcProperty.NominalValue = new IfcLabel(prop.Value);
            return ifcProperty;
        }
    }

}
