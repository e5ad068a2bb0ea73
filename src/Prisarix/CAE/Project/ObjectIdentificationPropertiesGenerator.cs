/*
 * Builds the identification properties attached to a model object: its id, an optional object type
 * caption and the current project's id, all in the general information category. The type caption
 * is the first DataTypeAttribute text found on the object or on the chain of objects reached
 * through IRefToDb.RefToDb. The project id comes from the application's current project. The list
 * order is fixed: object id, then the type if one is found, then the project id.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Localization;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using JetBrains.Annotations;

namespace Prisarix.CAE.Project
{
    /// <summary>
    /// Формирует набор пользовательских свойств, идентифицирующих компьютерный объект
    /// </summary>
    [Component]
    internal sealed class ObjectIdentificationPropertiesGenerator : IObjectIdentificationPropertiesGenerator
    {
        private const string ObjectTypeName = "ObjectType";

        private const string IdProjectName = "IdProject";

        private readonly ICaeApplication _caeApplication;

        public ObjectIdentificationPropertiesGenerator([NotNull] ICaeApplication caeApplication)
        {
            Guard.ThrowIf.Argument.IsNull(caeApplication);

            _caeApplication = caeApplication;
        }

        /// <summary>
        /// The first property's Name is a localized string, so it differs between UI languages,
        /// while ObjectType and IdProject are fixed names. The result holds two or three items.
        /// </summary>
        public IReadOnlyList<StringPropertyData> GetProperties(object obj, Guid modelObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(obj);

            var result = new List<StringPropertyData>
            {
                new StringPropertyData
                {
                    Name = PlatformLocalizationDictionary.КомпьютерныйОбъект.GetLocalizedString(),
                    DisplayName = PlatformLocalizationDictionary.КомпьютерныйОбъект.GetLocalizedString(),
                    Category = PlatformLocalizationDictionary.ОбщаяИнформация.GetLocalizedString(),
                    Value = modelObjectId.ToString()
                }
            };

            var dataType = GetDataTypeText(obj);
            if (!string.IsNullOrWhiteSpace(dataType))
            {
                result.Add(
                    new StringPropertyData
                    {
                        Name = ObjectTypeName,
                        DisplayName = PlatformLocalizationDictionary.ТипОбъекта.GetLocalizedString(),
                        Category = PlatformLocalizationDictionary.ОбщаяИнформация.GetLocalizedString(),
                        Value = dataType
                    });
            }

            var projectId = GetProjectId();
            result.Add(
                new StringPropertyData
                {
                    Name = IdProjectName,
                    DisplayName = CaeProjectLocalizationDictionary.IDПроекта.GetLocalizedString(),
                    Category = PlatformLocalizationDictionary.ОбщаяИнформация.GetLocalizedString(),
                    Value = projectId.ToString()
                });

            return result;
        }

        [CanBeNull]
        private static string GetDataTypeText([NotNull] object obj)
        {
            // The reference-equality set ends the walk when RefToDb leads back to an object
            // already visited, so a cycle stops instead of looping. It also keeps apart distinct
            // objects whose Equals would match. Example: if A has no attribute and refers to B,
            // whose text is X, the method returns X. If B also had no text and referred back to A,
            // the walk would stop and return null. A blank text keeps the walk going.
            var processed = new HashSet<object>(ReferenceEqualityComparer.Instance);
            for (var i = obj; i is not null && processed.Add(i); i = (i as IRefToDb)?.RefToDb)
            {
                var text = i.GetType()
                    .GetLocalizedText<DataTypeAttribute>(attribute => ((DataTypeAttribute) attribute)?.Text);
                if (!string.IsNullOrWhiteSpace(text))
                {
                    return text;
                }
            }

            return null;
        }

        /// <summary>
        /// Gives Guid.Empty when there is no current project or its object is not a CaeProject.
        /// Otherwise it reads Guid, which may create and store the project's identity on first use.
        /// </summary>
        private Guid GetProjectId()
        {
            var project = _caeApplication.CurProject?.Object as CaeProject;
            return project?.Guid ?? Guid.Empty;
        }
    }
}
