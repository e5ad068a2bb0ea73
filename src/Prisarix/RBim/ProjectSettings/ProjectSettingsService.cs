/*
 * Stores ProjectSettings through a project-information extensible storage base under a fixed
 * schema id, and limits which types serialized type names may resolve to. Load fills an empty
 * families folder path with a per-document folder under the user's local Temp directory, creating
 * that folder if it is missing. The path is set only on the returned object, and Load does not
 * save it.
 */
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.IO;

namespace Prisarix.RBim.ProjectSettings
{
    public sealed class ProjectSettingsService : ProjectInformationExtensibleStorageService<ProjectSettings>, IProjectSettingsService
    {
        public ProjectSettingsService()
            : base(new ExtensibleStorageServiceSettings(new ProjectSettingsTypeNameBinder()))
        {
        }

        protected override Guid SchemaId => Guid.Parse("1710F168-5D25-4219-8B2A-7C789473FDE9");

        public override ProjectSettings Load(IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            var projectSettings = base.Load(document);
            // A null result from the base is returned unchanged, and a non-empty stored path is
            // kept. Otherwise the path becomes the Temp folder, then the fixed subfolder, then the
            // document title.
            if (projectSettings != null && string.IsNullOrEmpty(projectSettings.PathToFamiliesFolder))
            {
                var localFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "AppData", "Local", "Temp");
                var exportFamiliesFolder = Path.Combine(localFolder, "Bim Exchanger", document.Title);
                if (!Directory.Exists(exportFamiliesFolder))
                    Directory.CreateDirectory(exportFamiliesFolder);
                if (Directory.Exists(exportFamiliesFolder))
                    projectSettings.PathToFamiliesFolder = exportFamiliesFolder;
            }

            return projectSettings;
        }

        void IProjectSettingsService.Save(IRevitDocument document, ProjectSettings projectSettings)
        {
            base.Save(document, projectSettings);
        }
    }

    internal sealed class ProjectSettingsTypeNameBinder : DefaultSerializationBinder
    {
        private readonly Dictionary<string, Type> _matchingTypeDictionary = new Dictionary<string, Type>
        {
            {"ProjectSettings.ExtractModelSetting.ExtractModelSettings", typeof(ExtractModelSetting.ExtractModelSettings)}
        };

        private const string OldExtractModelSettingTypeName = "ProjectSettings.ExtractModelSetting.ExtractModelSettings";
        public override Type BindToType(string assemblyName, string typeName)
        {
            Guard.ThrowIf.Argument.IsNull(typeName, nameof(typeName));
            // An exact match on the stored short type name maps straight to the current
            // ExtractModelSettings type. assemblyName plays no part anywhere in this lookup.
            if (_matchingTypeDictionary.TryGetValue(typeName, out var type))
                return type;

            type = Type.GetType(typeName);
            // Type.GetType gives null for an unknown name, and that null is returned. A type found
            // outside the assembly of ProjectSettings is refused, so "System.String" throws here.
            if (type != null && type.Assembly != typeof(ProjectSettings).Assembly)
                throw new JsonSerializationException($"Type '{typeName}' cannot be bound in project settings.");

            return type;
        }
    }
}
