/*
 * Picks the letter code for a sensor kind from a set of letter codes.
 */
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Marking;

namespace Prisarix.ASU.Core.ProjectModel.Kinds;

/// <summary>
/// Reads a sensor kind's letter code out of a set of letter codes.
/// </summary>
public static class AsuSensorKindExtensions
{
    public static string LetterCodeIn(this AsuSensorKind kind, AsuLetterCodes codes)
    {
        Guard.ThrowIf.Argument.IsNull(codes);

        // Any kind without its own arm, including an undeclared enum value, falls to OtherSensor,
        // so a newly added kind gets that code until an arm is written for it.
        return kind switch
        {
            AsuSensorKind.Temperature => codes.Temperature,
            AsuSensorKind.Pressure => codes.Pressure,
            AsuSensorKind.Flow => codes.Flow,
            AsuSensorKind.Level => codes.Level,
            AsuSensorKind.Displacement => codes.Displacement,
            AsuSensorKind.Position => codes.Position,
            AsuSensorKind.Weight => codes.Weight,
            AsuSensorKind.Analyzer => codes.Analyzer,
            _ => codes.OtherSensor,
        };
    }
}
