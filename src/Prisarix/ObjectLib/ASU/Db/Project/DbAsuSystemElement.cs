using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// An element of the project's system tree: a system, a territorial block, a building...
/// </summary>
[DataType(Name = "AsuSystemElement", Text = AsuDbLocalizationDictionary.SystemElement)]
public sealed class DbAsuSystemElement : DbObject
{
    /// <summary>What the element stands for.</summary>
    [DataFieldPrimitive(Name = "Kind")]
    public SystemElementKind Kind { get; set; }

    /// <summary>The element's code.</summary>
    [DataFieldPrimitive(Name = "Code")]
    public string Code { get; set; } = string.Empty;

    /// <summary>The element's title.</summary>
    [DataFieldPrimitive(Name = "Title")]
    public string Title { get; set; } = string.Empty;

    /// <summary>The id of the parent element; 0 for an element at the top.</summary>
    [DataFieldPrimitive(Name = "ParentElementId")]
    public int ParentElementId { get; set; }

    /// <summary>The element's place among its siblings.</summary>
    [DataFieldPrimitive(Name = "SortOrder")]
    public int SortOrder { get; set; }

    /// <summary>The X of the plan origin of a building.</summary>
    [DataFieldPrimitive(Name = "OriginX")]
    public double OriginX { get; set; }

    /// <summary>The Y of the plan origin of a building.</summary>
    [DataFieldPrimitive(Name = "OriginY")]
    public double OriginY { get; set; }

    /// <summary>The rotation of the plans of a building.</summary>
    [DataFieldPrimitive(Name = "OriginRotation")]
    public double OriginRotation { get; set; }

    /// <inheritdoc />
    public override string DbName
    {
        get => Title;
        set => Title = value ?? string.Empty;
    }
}
