using System;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiTools.Contract;

namespace Prisarix.CAE.AiTools.Contract
{
  using System.Collections.Immutable;
  using Guard;

  /// <summary>
  /// The names of the common tools.
  /// </summary>
  public static class CommonToolNames
  {
    /// <summary>
    /// The seven tools.
    /// </summary>
    public static ImmutableArray<string> All { get; } = [GetProject, RunChecks, ListTables, FindCatalog, Describe, CreateRecord, EditRecord];

    /// <summary>The tool returning the opened project with its designs and sheets.</summary>
    public const string GetProject = "get_project";

    /// <summary>The tool running every check.</summary>
    public const string RunChecks = "run_checks";

    /// <summary>The tool listing table and base names.</summary>
    public const string ListTables = "list_tables";

    /// <summary>The tool searching a catalog table.</summary>
    public const string FindCatalog = "find_catalog";

    /// <summary>The tool describing a part or a table.</summary>
    public const string Describe = "describe";

    /// <summary>The tool creating a record.</summary>
    public const string CreateRecord = "create_record";

    /// <summary>The tool editing a record.</summary>
    public const string EditRecord = "edit_record";

  }

  /// <summary>
  /// The kind of every common tool, for gating.
  /// </summary>
  public static class CommonToolKinds
  {
    /// <summary>The kind of the named tool.</summary>
    public static ToolKind Of(string tool)
    {
      // A null name throws here instead of failing to match.
      Guard.ThrowIf.Argument.IsNull(tool);

      // A linear scan is enough for seven entries, and the first matching name wins.
      foreach ((string Name, ToolKind Kind) in All)
        if (Name == tool)
          return Kind;

      // An unknown name is an error rather than a default kind, so a tool can never pass the gate
      // as Read by omission.
      throw new ArgumentException($"The tool '{tool}' has no kind", nameof(tool));
    }

    /// <summary>
    /// Every name in CommonToolNames.All needs an entry here, or Of throws when that tool is gated;
    /// only create_record adds and only edit_record edits.
    /// </summary>
    private static readonly ImmutableArray<(string Name, ToolKind Kind)> All =
    [
      (CommonToolNames.GetProject, ToolKind.Read),
      (CommonToolNames.RunChecks, ToolKind.Read),
      (CommonToolNames.ListTables, ToolKind.Read),
      (CommonToolNames.FindCatalog, ToolKind.Read),
      (CommonToolNames.Describe, ToolKind.Read),
      (CommonToolNames.CreateRecord, ToolKind.Add),
      (CommonToolNames.EditRecord, ToolKind.Edit),
    ];
  }

  /// <summary>The arguments of find_catalog</summary>
  /// <param name="Table">the catalog table</param>
  /// <param name="Text">the words the part positions hold (null)</param>
  /// <param name="Manufacturer">the manufacturer the part belongs to (null)</param>
  /// <param name="Count">the largest number answered</param>
  public sealed record FindCatalogArgs(
    string  Table,
    string? Text = null,
    string? Manufacturer = null,
    int     Count = 20
  );

  /// <summary>The arguments of describe</summary>
  /// <param name="Ref">the part</param>
  /// <param name="Table">the table</param>
  public sealed record DescribeArgs(
    string? Ref   = null,
    string? Table = null
  );

  /// <summary>The arguments of create_record</summary>
  /// <param name="Table">the table</param>
  /// <param name="Fields">the given fields</param>
  public sealed record CreateRecordArgs(
    string                             Table,
    ImmutableArray<CreateRecordField>? Fields
  );

  /// <summary>The arguments of edit_record</summary>
  /// <param name="Ref">the part</param>
  /// <param name="Fields">the given fields</param>
  public sealed record EditRecordArgs(
    string                             Ref,
    ImmutableArray<CreateRecordField>? Fields
  );

  /// <summary>A document of the designs view</summary>
  /// <param name="Name">the document's name</param>
  /// <param name="Type">its type</param>
  public sealed record DocumentView(
    string Name,
    string Type
  );

  /// <summary>A design of the get_project answer</summary>
  /// <param name="Name">the design's name</param>
  /// <param name="Title">its title</param>
  public sealed record BaseView(
    string Name,
    string Title
  );

  /// <summary>A catalog part of the find_catalog and describe answers</summary>
  /// <param name="Ref">the part's mark</param>
  /// <param name="Designation">its designation</param>
  /// <param name="Naming">its Contract name</param>
  /// <param name="Manufacturer">its manufacturer</param>
  public sealed record CatalogItemView(
    string Ref,
    string Designation,
    string Naming,
    string Manufacturer
  );

  /// <summary>One check of the run_checks answer</summary>
  /// <param name="Name">the check's name</param>
  /// <param name="Errors">the diagnostics of error level</param>
  /// <param name="Messages">the text of those</param>
  public sealed record CheckView(
    string                  Name,
    int                     Errors,
    ImmutableArray<string>  Messages
  );
}
