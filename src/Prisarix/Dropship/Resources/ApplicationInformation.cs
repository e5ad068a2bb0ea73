/*
 * A singleton that reports the add-in's product identity and folder layout. Product name, company
 * and version are read again on every access from the file version resource of the assembly's own
 * file. Folder paths are built from those two values under the user's local or roaming application
 * data. The family and template folders add a subfolder named by the settable RevitVersion, and
 * Environment combines these values into a text block for bug reports.
 */
using System;
using System.Diagnostics;
using System.Text;
using static Prisarix.OS;
using Prisarix.RBim.RPlatform.Application;

namespace Prisarix.Dropship.Resources;

public sealed class ApplicationInformation : IApplicationInformation
{
    private const string CurrentCultureDirectory = "ru";

    public string ProductId { get; } = "PrisarixDropship";
    
    private ApplicationInformation()
    {
    }

    static ApplicationInformation()
    {
        // The static constructor runs once, before Instance is first read, so every caller shares
        // one object and one RevitVersion value.
        Instance = new ApplicationInformation();
    }

    public static ApplicationInformation Instance { get; }

    /// <summary>
    /// While this is null, the interpolated version segment in the family paths is empty, giving
    /// "Families\" and "Family templates\".
    /// </summary>
    public string? RevitVersion { get; set; } = null;

    public string ProductName => FileVersionInfo.GetVersionInfo(GetPath(typeof (ApplicationInformation).Assembly)).ProductName;

    public string Company => FileVersionInfo.GetVersionInfo(GetPath(typeof (ApplicationInformation).Assembly)).CompanyName;

    public string Version => FileVersionInfo.GetVersionInfo(GetPath(typeof (ApplicationInformation).Assembly)).FileVersion;

    public string FamilyDirectory => PathCombiner.Combine(ProgramDataFolder, $@"Families\{RevitVersion}");

    public string SharedParametersFile => ProgramDataFolder;

    public string XmlTablesDirectory => PathCombiner.Combine(ProgramDataFolder, @"Tables");

    public string FamilyTemplatesDirectory => PathCombiner.Combine(ProgramDataFolder, $@"Family templates\{RevitVersion}");

    /// <summary>
    /// With company "C" and product "P", the second part is "C\P\", with a trailing separator. Null
    /// fields concatenate as empty text.
    /// </summary>
    public string ProgramDataFolder =>
        PathCombiner.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), Company + "\\" + ProductName + "\\");

    public string AppDataFolder =>
        PathCombiner.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), Company + "\\" + ProductName + "\\");

    public string DocFolder => ProgramDataFolder;

    public string Environment
    {
        get
        {
            var environment = new StringBuilder();
            environment.AppendLine($@"Продукт: {ProductName}");
            // Process and OS bitness are reported separately, so a 32-bit process on 64-bit
            // Windows shows x86 here and x64 on the OS line.
            environment.AppendLine($@"Версия: {Version} {(System.Environment.Is64BitProcess ? "x64" : "x86")}");
            environment.AppendLine($@"Версия Revit: {RevitVersion}");
            environment.AppendLine($@"Версия ОС: {System.Environment.OSVersion} {(System.Environment.Is64BitOperatingSystem ? "x64" : "x86")}");
            return environment.ToString();
        }
    }

    private static string GetPath(System.Reflection.Assembly assembly)
    {
        // The UriBuilder path is percent-escaped (a space becomes %20), so it is unescaped before
        // being handed to FileVersionInfo as a file path.
        var uri = new UriBuilder(assembly.Location);
        return Uri.UnescapeDataString(uri.Path);
    }
}
