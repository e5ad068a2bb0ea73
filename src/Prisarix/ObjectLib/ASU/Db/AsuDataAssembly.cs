using System.Reflection;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ObjectLib.ASU.Db;

/// <summary>
/// The assembly that holds the automation (ASU) database's tables, the one the database loaders and the
/// database editor read the table types of.
/// </summary>
public static class AsuDataAssembly
{
    /// <summary>The assembly of the ASU database's row types.</summary>
    public static Assembly Assembly => typeof(DbAsuSystemElement).Assembly;
}
