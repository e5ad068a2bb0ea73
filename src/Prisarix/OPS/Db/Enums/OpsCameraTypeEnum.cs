namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of security camera: a complex camera carries its own lens and housing.
/// </summary>
public enum OpsCameraTypeEnum
{
    Complex,
    Integrated
}
