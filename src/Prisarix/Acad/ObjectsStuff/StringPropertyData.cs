/*
 * A named string value with an optional display name and category; every member may be null.
 */
namespace Prisarix.Acad.ObjectsStuff;

public class StringPropertyData
{
    public string? Name { get; set; }
    public string? DisplayName { get; set; }
    public string? Value { get; set; }

    public string? Category { get; set; }
}
