/*
 * Base for creators that turn one model object into Revit instances while keeping the id map
 * current. CreateOrUpdate looks up the object's global id string. If every mapped instance still
 * resolves, the subclass may replace them, the entry is rewritten with the resulting ids and
 * property values are pushed onto them. Otherwise any stale entry is dropped and the subclass
 * creates fresh instances, whose ids become the entry. Parameters are matched by name built from a
 * resource prefix plus the property name.
 */
using Prisarix.EBimSerializer.Serialize;
using Prisarix.Extensions;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RbimExchange.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.RbimExchange.Import
{
    public abstract class ObjectCreator<T> where T : class, IEBimObject
    {
        /// <summary>
        /// Returns the ids of the instances it created; CreateOrUpdate stores them as the object's
        /// map entry.
        /// </summary>
        protected abstract List<RevitElementId> CreateElement(IRevitDocument document, T element, IRevitFamily family);

        /// <summary>
        /// Receives the currently mapped instances and returns those to keep, which become the new
        /// entry.
        /// </summary>
        protected abstract List<IRevitFamilyInstance> ReplaceIfNeeded(List<IRevitFamilyInstance> familyInstances, T element, IRevitFamily family);

        protected string CreateOrUpdate(T element, IRevitDocument document, IRevitFamily family,
            Dictionary<string, List<RevitElementId>> idConformityCache)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(family, nameof(family));
            Guard.ThrowIf.Argument.IsNull(idConformityCache, nameof(idConformityCache));

            // This string is both the map key and the value returned to the caller, which later
            // indexes the map with it.
            var globalId = element.GlobalId.ToString();

            if (idConformityCache.TryGetValue(globalId, out var idList))
            {
                var familyInstances = idList.Select(document.GetFamilyInstance).ToList();

                // The entry is reused only when it is non-empty and every stored id still resolves
                // to an instance. If even one is missing, the whole entry is dropped and the
                // object is created anew.
                if (!familyInstances.IsEmpty() && !familyInstances.Any(familyInstance => familyInstance == null))
                {
                    var updatedInstances = ReplaceIfNeeded(familyInstances, element, family);

                    // Replaces the entry, since ReplaceIfNeeded may return instances with
                    // different ids.
                    idConformityCache.Remove(globalId);
                    idConformityCache.Add(globalId, updatedInstances.Select(instance => instance.Id).ToList());

                    UpdateParameters(updatedInstances, element.Properties);

                    return globalId;
                }
                else
                {
                    idConformityCache.Remove(globalId);
                }
            }

            var newIdList = CreateElement(document, element, family);

            // Add cannot hit an existing key here, because any earlier entry was either returned
            // on above or removed.
            idConformityCache.Add(globalId, newIdList);

            return globalId;
        }

        /// <summary>
        /// Instance properties go to the instance parameter with the Strings.RBim prefix, and type
        /// properties go to the symbol parameter with the Strings.RBimБд prefix. Parameters that
        /// are not found are skipped, and a shared symbol is written once per instance.
        /// </summary>
        private static void UpdateParameters(IEnumerable<IRevitFamilyInstance> familyInstances,
                                             IReadOnlyCollection<PropertyInfo> properties)
        {
            foreach (var familyInstance in familyInstances)
            {
                var familySymbol = familyInstance.Symbol;

                foreach (var property in properties)
                {
                    var fullName = property.IsInstanceProperty
                        ? Strings.RBim + " " + property.Name
                        : Strings.RBimБд + " " + property.Name;

                    if (property.IsInstanceProperty)
                    {
                        familyInstance.GetParameter(fullName)?.Set(property.Value);
                    }
                    else
                    {
                        familySymbol.GetParameter(fullName)?.Set(property.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Uses only the instance prefix whatever IsInstanceProperty says, then marks the
        /// instance's built-in comments parameter with the object marker text.
        /// </summary>
        protected static void SetParameters(IRevitElement familyInstance, IEnumerable<PropertyInfo> parameters)
        {
            foreach (var parameter in parameters)
            {
                familyInstance.GetParameter(Strings.RBim + " " + parameter.Name)?.Set(parameter.Value);
            }

            familyInstance.GetParameter(familyInstance.Document.Application.BuiltInParameters.InstanceComments)?.Set(Strings.ОбъектRBIM);
        }

        #region PSLink Hack

        /// <summary>
        /// Copies by the old parameter's storage type; an empty old value or None changes nothing,
        /// and an unknown storage type throws.
        /// </summary>
        protected static void CopyParameterValue(IRevitElementParameter oldElementParameter,
                                                 IRevitElementParameter newElementParameter)
        {
            if (!oldElementParameter.HasValue)
            {
                return;
            }

            switch (oldElementParameter.StorageType)
            {
                case StorageType.None:
                    break;
                case StorageType.Int:
                    newElementParameter.Set(oldElementParameter.AsInt());
                    break;
                case StorageType.Double:
                    newElementParameter.Set(oldElementParameter.AsDouble());
                    break;
                case StorageType.String:
                    newElementParameter.Set(oldElementParameter.AsString());
                    break;
                case StorageType.ElementId:
                    newElementParameter.Set(oldElementParameter.AsElementId());
                    break;
                default:
                    throw new ArgumentOutOfRangeException("StorageType");
            }
        }

        #endregion

    }
}
