using System;
using Microsoft.Win32;
using Prisarix.Platform.IO;
using Prisarix.Utils;

namespace Prisarix.SelfLoader
{
    /// <summary>
    /// The installation data that the programs outside the CAD host (the database editors) read from the registry:
    /// the installer writes it under the machine hive, a user's own setting under the user hive (read when the machine
    /// hive has no such value).
    /// </summary>
    [Component]
    public sealed class RegistryDataProvider : IRegistryDataProvider
    {
        /// <summary>
        /// Returns null when neither hive has the key or the value.
        /// </summary>
        public string GetRegistryKeyValue(string key, string valueName)
        {
            return ReadValue(Registry.LocalMachine, key, valueName) ?? ReadValue(Registry.CurrentUser, key, valueName);
        }

        /// <summary>
        /// Written under the user hive, which needs no administrator rights; the key is made when missing.
        /// </summary>
        public void SetRegistryKeyValue(string key, string name, string value)
        {
            using (var registryKey = Registry.CurrentUser.CreateSubKey(key))
            {
                registryKey?.SetValue(name, value ?? string.Empty);
            }
        }

        private static string ReadValue(RegistryKey hive, string key, string valueName)
        {
            try
            {
                using (var registryKey = hive.OpenSubKey(key))
                {
                    return registryKey?.GetValue(valueName)?.ToString();
                }
            }
            catch (Exception ex) when (ex is System.Security.SecurityException || ex is UnauthorizedAccessException)
            {
                // A hive this user may not read holds nothing for the program.
                return null;
            }
        }
    }
}
