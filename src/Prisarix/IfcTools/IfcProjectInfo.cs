using Prisarix.CAE.Project.Ifc;

namespace Prisarix.IfcTools;

/// <summary>
/// What an IFC export writes about the project, the application and the people behind them.
/// </summary>
public sealed class IfcProjectInfo
{
    /// <summary> The name of the project. </summary>
    public string ProjectName { get; set; }

    /// <summary> The project name of the drawing stamp. </summary>
    public string StampProjectName { get; set; }

    /// <summary> The full name of the application that writes the file. </summary>
    public string ApplicationFullName { get; set; }

    /// <summary> The developer of the application. </summary>
    public string ApplicationDeveloperName { get; set; }

    /// <summary> The identifier of the application. </summary>
    public string ApplicationIdentifier { get; set; }

    /// <summary> The version of the application. </summary>
    public string ProductVersion { get; set; }

    /// <summary> The family name of the author. </summary>
    public string PersonFamilyName { get; set; }

    /// <summary> The given name of the author. </summary>
    public string PersonGivenName { get; set; }

    /// <summary> The organization of the author. </summary>
    public string TheOrganizationName { get; set; }

    /// <summary> The customer of the project. </summary>
    public string CustormerName { get; set; }

    /// <summary> The IFC version the file is written in. </summary>
    public IfcSupportVersions IfcVersion { get; set; }

    /// <summary> The object whose properties go into the project's property sets. </summary>
    public object PropertiesObject { get; set; }
}
