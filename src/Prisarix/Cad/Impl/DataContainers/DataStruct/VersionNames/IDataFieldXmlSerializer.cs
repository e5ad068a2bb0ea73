namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    /// Saves and loads the field layouts of every data name and version in an XML file.
    /// </summary>
    public interface IDataFieldXmlSerializer
    {
        void SaveVersionInfo(string doiFileName, DsContainer dsContainer);

        DsContainer LoadVersionInfo(string doiFileName);
    }
}
