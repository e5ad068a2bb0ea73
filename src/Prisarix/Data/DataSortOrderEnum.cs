namespace Prisarix.Data;

public enum DataSortOrderEnum
{
    /// <summary>
    /// DESC is 0 and ASC is 1, so a default value of this enum means descending.
    /// </summary>
    DESC,
    ASC,

    /// <summary>
    /// The same orders under the spelling the data filters use.
    /// </summary>
    Desc = DESC,
    Asc = ASC
}
