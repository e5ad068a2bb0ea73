namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// Kind of a schedule field, in the host's order (cast to it directly).
    /// </summary>
    public enum RevitScheduleFieldType
    {
        Instance,
        ElementType,
        Count,
        ViewBased,
        Formula,
        Percentage,
        Room,
        FromRoom,
        ToRoom,
        ProjectInfo,
        Material,
        MaterialQuantity,
        RevitLinkInstance,
        RevitLinkType,
        StructuralMaterial,
        Space,
        Analytical
    }
}
