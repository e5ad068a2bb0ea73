namespace Prisarix.Acad;

/// <summary>
/// Kinds of object property: primitive, collection, data and reference variants.
/// </summary>
public enum PropertyType
{
    Primetive = 1,
    Collection = 2,
    CollectionData = 3,
    CollectionRefs = 4,
    Data = 5,
    Reference = 6
}
