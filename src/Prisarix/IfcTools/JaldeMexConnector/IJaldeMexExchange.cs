using System.Collections.Generic;

namespace Prisarix.IfcTools.JaldeMexConnector;

/// <summary>
/// The exchange with the document storage of the cloud: its projects and the files put into them.
/// </summary>
public interface IJaldeMexExchange
{
    /// <summary> Reads the projects of the storage again. </summary>
    void UpdateFromCloud();

    /// <summary> The titles of the projects of the storage, as last read. </summary>
    List<string> GetProjects();

    /// <summary> Puts the file <paramref name="filePath"/> into the storage project of the open project. </summary>
    void AddFileToCurrentProject(string filePath, string fileDescription);

    /// <summary> Puts <paramref name="fileBuffer"/> as <paramref name="fileName"/> into the project <paramref name="projectTitle"/>; false when it failed. </summary>
    bool AddFileToProject(string projectTitle, string fileName, byte[] fileBuffer, string fileDescription);
}
