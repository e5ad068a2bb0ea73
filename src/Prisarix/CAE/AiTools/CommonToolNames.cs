/*
 * Holds, as compile-time string constants, the snake_case names that the project-wide common tools
 * go by.
 */
namespace Prisarix.CAE.AiTools;

/// <summary>
/// The names of the project-wide common tools.
/// </summary>
public static class CommonToolNames
{
    #region Fields

    public const string GetProject = "get_project";
    public const string RunChecks = "run_checks";
    /// <summary>
    /// DatabaseTables.Named's failure messages refer the agent to list_tables by this literal, so
    /// renaming it means changing that text as well.
    /// </summary>
    public const string ListTables = "list_tables";
    public const string FindCatalog = "find_catalog";
    public const string Describe = "describe";
    public const string CreateRecord = "create_record";
    public const string EditRecord = "edit_record";

    #endregion
}
