namespace Prisarix.CAE.Db.Space;

public enum DbSpaceItemType
{
    /// <summary>
    /// Starts at 1, so the default value 0 matches no member.
    /// </summary>
    Element = 1,

    /// <summary>
    /// The callers' name for the same kind: an element placed in a space.
    /// </summary>
    SpaceElement = Element,
}
