namespace Prisarix.Data;

public enum DbSerializablePropertyType
{
    Primitive,
    PrimitiveGroup,
    DbObject,

    /// <summary>
    /// No kind given; stored like <see cref="Primitive"/>.
    /// </summary>
    None,

    /// <summary>
    /// Copied as it is when a kit is exported.
    /// </summary>
    Raw,

    /// <summary>
    /// A value whose converter names database objects it depends on; those objects are exported
    /// with the kit.
    /// </summary>
    DependentValue,

    /// <summary>
    /// A database object exported with the kit and replaced by its exported copy.
    /// </summary>
    DependentObject,

    /// <summary>
    /// A link to an object of another database.
    /// </summary>
    LinkToDataBaseObject,

    // The parts name the same kinds under several names; each name shares the value of its kind.

    /// <summary>
    /// A reference to a database object, stored as its table name and id.
    /// </summary>
    DbObjectRef = DbObject,
    Object = DbObject,
    Reference = DbObject,
    Releaton = DbObject,
    Read = DbObject,
    TypedId = DbObject,
    DbParent = DbObject,
    ToManyAssociation = DbObject,
    CustomPrimitive = DbObject,
    Database_Link = LinkToDataBaseObject,

    /// <summary>
    /// A value stored as text.
    /// </summary>
    String = Primitive,
    STRING_PROPERTY = Primitive,
    PROPERTY = Primitive,
    Serializable = Primitive,
    Feature = Primitive,
    SERIA = Primitive,
    SubTable = Primitive,
    DbCellData = Primitive,
    KeyProperty = Primitive,
    Mandatory = Primitive,
    NAVIGATION = Primitive,
    Root = Primitive,
    InnerField = Primitive,
    DbKitProperty = Primitive,
}
