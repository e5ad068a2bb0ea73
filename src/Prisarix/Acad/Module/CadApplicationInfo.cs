/*
 * Computes all application information the platform reads, once, in the constructor, from global
 * variables, the application-part description, a language-dependent product prefix and the host
 * executable's version. Nothing is recomputed afterwards.
 */
using System;
using System.Diagnostics;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform;
using Prisarix.Platform.Application;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Acad.Module
{
    /// <summary>
    /// Fills the application information once, when the object is constructed. The CAD platform
    /// string combines the platform name with the host's major.minor version.
    /// </summary>
    [Component]
    public sealed class CadApplicationInfo : ApplicationInformationBase
    {
        public CadApplicationInfo(IGlobVarsService globVars, IPartOfApplicationInformation partOfApplicationInformation,
                                 ILocalizationLoader localizationLoader, IProductInfoService productInfoService)
        {
            // All four dependencies are checked before any of them is read, so a null argument
            // fails before any property is assigned.
            Guard.ThrowIf.Argument.IsNull(productInfoService, nameof(productInfoService));
            Guard.ThrowIf.Argument.IsNull(globVars, nameof(globVars));
            Guard.ThrowIf.Argument.IsNull(partOfApplicationInformation, nameof(partOfApplicationInformation));
            Guard.ThrowIf.Argument.IsNull(localizationLoader, nameof(localizationLoader));
            
            ProductVersion = globVars.Version;
            ApplicationType = partOfApplicationInformation.ApplicationType;
            EnablerFileName = partOfApplicationInformation.EnablerFileName;
            ProgramDataPath = globVars.UserDataPath;
            
            // The product prefix depends on the current language, so the full application name is
            // language-specific.
            string productPrefix = productInfoService.GetProductPrefix(globVars.Language);
            ApplicationName = ApplicationNameResolver.GetFullApplicationName(ApplicationType, productPrefix);

            // The host version is read from the process's main executable. This throws if the
            // version information cannot be read.
            Version cadVersion = GetCadVersion();   
            CadPlatform platform = CwPlatform.CadPlatform;
            // Version(major, minor) prints as "major.minor": major 24 and minor 1 give the
            // platform name followed by " 24.1".
            CadPlatform = $"{platform.ToString()} {cadVersion}";
        }

        private static Version GetCadVersion()
        {
            FileVersionInfo?            fileVersionInfo = MainModuleInfo.GetMainModuleFileVersionInfo();
            Guard.ThrowIf.Variable.IsNull(fileVersionInfo, nameof(fileVersionInfo));

            // The product version fields are used, not the file version fields, and only the major
            // and minor parts are kept.
            var productMajorPart = fileVersionInfo.ProductMajorPart;
            var productMinorPart = fileVersionInfo.ProductMinorPart;

            return new Version(productMajorPart, productMinorPart);
        }

        /// <summary>
        /// ApplicationType, ProgramDataPath and CadPlatform are get-only and fixed at construction.
        /// ApplicationName, ProductVersion and EnablerFileName have setters, so they can be changed
        /// afterwards.
        /// </summary>
        public override ApplicationTypeEnum ApplicationType { get; }
        public override string ApplicationName { get; set; }
        public override string ProductVersion { get; set; }
        public override string EnablerFileName { get; set; }
        public override string ProgramDataPath { get; }
        public override string CadPlatform { get; }
    }
}
