namespace Prisarix.Data;

public enum DataBaseType
{
    Unknown,
    Sql
}
