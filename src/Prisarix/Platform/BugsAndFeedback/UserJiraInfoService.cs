/*
 * Saves a user email address to an XML settings file in the local user settings folder and reads
 * it back. It also builds a localized description of the environment and a release label. The
 * caller sets EMail, then calls CreateSettingFile to write it. LoadUserEmail returns the saved
 * value but does not copy it into EMail. Both file methods catch every exception and swallow it,
 * so a read or write failure never reaches the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Wrapper;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.OperationSystem;

namespace Prisarix.Platform.BugsAndFeedback
{
    [Component]
    internal sealed class UserJiraInfoService : IUserJiraInfoService
    {
        private readonly IDirectories _applicationDirectories;
        private readonly IApplicationInformation _applicationInformation;

        public UserJiraInfoService(IApplicationInformation applicationInformation, IDirectories applicationDirectories)
        {
            Guard.ThrowIf.Argument.IsNull(applicationDirectories, nameof(applicationDirectories));
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            _applicationInformation = applicationInformation;
            _applicationDirectories = applicationDirectories;
        }

        /// <summary>
        /// Returns an empty string in three cases: the file is missing, the root element has no
        /// userEmail child, or loading or parsing throws. Otherwise it returns the element's text
        /// with surrounding whitespace trimmed.
        /// </summary>
        public string LoadUserEmail()
        {
            try
            {
                if (!File.Exists(ConfigPath))
                {
                    return string.Empty;
                }

                var doc = new XmlDocument();
                doc.Load(ConfigPath);
                // The relative XPath "userEmail" matches only direct children of the root element.
                // This matches the layout that CreateSettingFile writes: loggersettings containing
                // userEmail.
                XmlNode node = doc.DocumentElement?.SelectSingleNode(@"userEmail");
                return node == null ? string.Empty : node.InnerText.Trim();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public void CreateSettingFile()
        {
            try
            {
                // A null or empty EMail writes nothing and leaves any existing settings file
                // unchanged.
                if (string.IsNullOrEmpty(EMail))
                {
                    return;
                }

                var settings = new XmlWriterSettings {Indent = true};
                if (!Directory.Exists(_applicationDirectories.LocalUserSettings))
                {
                    Directory.CreateDirectory(_applicationDirectories.LocalUserSettings);
                }

                // Any earlier file is deleted before the new one is written, so the result holds
                // only the current EMail.
                if (File.Exists(ConfigPath))
                {
                    File.Delete(ConfigPath);
                }

                using (XmlWriter writer = XmlWriterWrapper.Create(ConfigPath, settings))
                {
                    Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));
                    // ReSharper disable once PossibleNullReferenceException
                    writer.WriteStartDocument();
                    writer.WriteStartElement(@"loggersettings");
                    writer.WriteElementString(@"userEmail", EMail);
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        public string EMail { get; set; }

        /// <summary>
        /// The path is computed again on every access from LocalUserSettings, so it always follows
        /// the current value of that directory.
        /// </summary>
        private string ConfigPath => OS.PathCombiner.Combine(_applicationDirectories.LocalUserSettings, "ExceptionLoggerSettings.xml");

        /// <summary>
        /// Builds four lines, each from a localized format string: the CAD platform, the product
        /// name, the product version with the process bitness, and the OS version with the OS
        /// bitness.
        /// </summary>
        public string GetEnv()
        {
            var stringBuilder = new StringBuilder();
            // Any OS other than Windows is reported as "Linux", without a version.
            string os = OS.CurrentOS == OsType.Windows ? Environment.OSVersion.ToString() : "Linux";
            stringBuilder.AppendLine(string.Format(PlatformLocalizationDictionary.CadPlatform__0_.GetLocalizedString(), _applicationInformation.CadPlatform));
            stringBuilder.AppendLine(string.Format(PlatformLocalizationDictionary.Продукт__0_.GetLocalizedString(), _applicationInformation.ApplicationName));
            stringBuilder.AppendLine(string.Format(PlatformLocalizationDictionary.ВерсияПродукта__0__1_.GetLocalizedString(), _applicationInformation.ProductVersion, (Environment.Is64BitProcess ? "x64" : "x86")));
            stringBuilder.AppendLine(string.Format(PlatformLocalizationDictionary.ВерсияОС__0__1_.GetLocalizedString(), os, (Environment.Is64BitOperatingSystem ? "x64" : "x86")));
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Adds "R" before the branch number. If the information object derives from
        /// ApplicationInformationBase, the branch number is 35 and the result is "R35".
        /// </summary>
        public string Release => $"R{_applicationInformation.BranchVersion}";
    }
}
