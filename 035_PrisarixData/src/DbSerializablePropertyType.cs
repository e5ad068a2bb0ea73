namespace Prisarix.Data;

public enum DbSerializablePropertyType
{
    Primitive,
    PrimitiveGroup,
    DbObject
}
