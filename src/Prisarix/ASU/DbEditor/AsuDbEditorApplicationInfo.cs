/*
 * Describes the ASU database editor application to its base class by passing a product key, the
 * registry install path from RunnerInfo and the registry provider, then fixing the application
 * type, name and company. The name, product version and enabler file name are overridable
 * properties backed by private fields, and their setters reject null. Of the other IAppInfo
 * members, Version tracks the base ShortVersion and the rest stay empty.
 */
using Prisarix.Platform.Application;
using Prisarix.Platform.IO;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using static Prisarix.Common.Guard.ThrowIf;
using Prisarix.Platform.Platform;
// ReSharper disable UnassignedGetOnlyAutoProperty

namespace Prisarix.ASU.DbEditor
{
    [Component]
    public sealed class AsuDbEditorApplicationInfo : ApplicationInformationDbEditorBase, IAppInfo
    {
        public AsuDbEditorApplicationInfo(IRegistryDataProvider registryDataProvider)
            : base("WelterenAsu", RunnerInfo.PsScsInstallRegPath, registryDataProvider)
        {
            // This guard runs only after the base constructor has already been handed the same
            // provider.
            Argument.IsNull(registryDataProvider, nameof(registryDataProvider));

            // ApplicationType is get-only, so this constructor is the only place it can be
            // assigned.
            ApplicationType = ApplicationTypeEnum.AsuDbEditor;
            // Assigning through the ApplicationName setter means a null result from
            // GetApplicationName hits its null guard.
            ApplicationName = GetApplicationName("Asu");
            Company = "Prisarix";
        }

        private string _applicationName = string.Empty;
        private string _productVersion = "0.0000";
        private string _enablerFileName = string.Empty;

        public override ApplicationTypeEnum ApplicationType { get; }

        public override string ApplicationName
        {
            get => _applicationName;
            set
            {
                Argument.IsNull(value, nameof(value));

                _applicationName = value;
            }
        }

        public override string ProductVersion
        {
            get => _productVersion;
            set
            {
                Argument.IsNull(value, nameof(value));

                _productVersion = value;
            }
        }

        public override string EnablerFileName
        {
            get => _enablerFileName;
            set
            {
                Argument.IsNull(value, nameof(value));

                _enablerFileName = value;
            }
        }

        public string Company { get; }
        /// <summary>
        /// Version reads the base ShortVersion on each access, so it follows later changes to it.
        /// </summary>
        public string Version => ShortVersion;
        public string Description { get; } = string.Empty;
        public string SupportEmail { get; } = string.Empty;
        public string SupportInet { get; } = string.Empty;
    }
}
