namespace Prisarix.Data;

public enum DataBaseType
{
    Unknown,
    Sql,

    /// <summary>
    /// A database kept in an XML file rather than an SQL one.
    /// </summary>
    Xml
}
