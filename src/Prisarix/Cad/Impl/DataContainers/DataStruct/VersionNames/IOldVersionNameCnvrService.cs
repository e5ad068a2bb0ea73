namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    /// Maps data names of old versions to their current names.
    /// </summary>
    public interface IOldVersionNameCnvrService
    {
        /// <summary>
        /// Loads the name conversion table from the user data folder.
        /// </summary>
        void LoadOldVersions(string userDataPath);

        /// <summary>
        /// The current name for an old data name.
        /// </summary>
        string GetNewVersion(string oldName);
    }
}
