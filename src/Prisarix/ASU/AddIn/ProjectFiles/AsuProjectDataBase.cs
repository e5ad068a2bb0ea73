using System.IO;
using Prisarix.CAE.Project;
using Prisarix.Data;
using DbSourceFile = Prisarix.Data.DbSourceFile;
using Prisarix.Studio.Solution;
using static Prisarix.OS;
using Prisarix;

namespace Prisarix.ASU.AddIn.ProjectFiles;

/// <summary>
/// The project's data base file – a file named for the project and kept next to it.
/// </summary>
public static class AsuProjectDataBase
{
    /// <summary>
    /// Where the project's data base file lies – the same place whether or not it is there yet.
    /// </summary>
    /// <param name="project">
    /// The project.
    /// </param>
    public static string GetPath(IProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // GetDirectoryName returns null for a root or an empty path; the check throws then rather
        // than combining with null.
        var directoryName = Path.GetDirectoryName(project.Path);
        Guard.ThrowIf.Variable.IsNull(directoryName, nameof(directoryName));

        // The file takes the project's name and the active data base extension, so renaming the
        // project moves where this path points.
        return PathCombiner.Combine(directoryName, $"{project.Name}{DbSourceFile.DbFileExtension.ActiveDbExtension}");
    }

    /// <summary>
    /// Copies the project's data base, or the default one when the project uses the default, into the project's data base file.
    /// </summary>
    /// <param name="project">
    /// The project whose file is created.
    /// </param>
    /// <param name="defaultDbFileName">
    /// The default data base, for a project that keeps no own one.
    /// </param>
    public static void Create(IProject project, string defaultDbFileName)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(defaultDbFileName, nameof(defaultDbFileName));

        var usingDefaultDb = project.IsDefaultDataBase;
        // SelectRealDbType may change usingDefaultDb through ref, so the flag must be read after
        // this call, not from the project.
        var activeDb = CaeAddin.SelectRealDbType(ref usingDefaultDb, project.DataBasePath);

        var dbPath = GetPath(project);

        // The new name is set before the copy, in the shared static on DataBaseDocument.
        DataBaseDocument.NewDbName = dbPath;
        DataBaseDocument.CopyDataBase(usingDefaultDb ? defaultDbFileName : activeDb, dbPath, usingDefaultDb);
    }
}
