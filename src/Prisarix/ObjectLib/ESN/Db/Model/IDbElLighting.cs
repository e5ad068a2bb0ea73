/*
 * Extends ISocleProvider with a lighting record's purpose, lamp presence and lighting dimension
 * type.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IDbElLighting : ISocleProvider
    {
        ElLightingPurpouse LightingPurpouse { get; }
        LampExistance LampExistance { get; }
        ElLightingDimensionType DimensionType { get; }
    }
}
