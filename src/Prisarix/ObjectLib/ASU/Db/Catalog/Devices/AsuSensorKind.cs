namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

/// <summary>
/// What a sensor of the catalog measures; the symbol of a sensor follows from it.
/// </summary>
public enum AsuSensorKind
{
    /// <summary>Temperature.</summary>
    Temperature = 0,
    /// <summary>Pressure.</summary>
    Pressure = 1,
    /// <summary>Flow.</summary>
    Flow = 2,
    /// <summary>Level.</summary>
    Level = 3,
    /// <summary>Displacement.</summary>
    Displacement = 4,
    /// <summary>Position.</summary>
    Position = 5,
    /// <summary>Weight.</summary>
    Weight = 6,
    /// <summary>Composition, by an analyzer.</summary>
    Analyzer = 7,
    /// <summary>Vibration.</summary>
    Vibration = 8,
    /// <summary>An analytic measurement.</summary>
    Analytic = 9,
    /// <summary>An analytic measurement not chosen yet.</summary>
    AnalyticPlaceholder = 10,
    /// <summary>The name the location tree gives <see cref="Temperature"/>.</summary>
    Температура = Temperature,
    /// <summary>The name the location tree gives <see cref="Pressure"/>.</summary>
    Давление = Pressure,
    /// <summary>The name the location tree gives <see cref="Flow"/>.</summary>
    Расход = Flow,
    /// <summary>The name the location tree gives <see cref="Level"/>.</summary>
    Уровень = Level,
    /// <summary>The name the location tree gives <see cref="Displacement"/>.</summary>
    Перемещение = Displacement,
    /// <summary>The name the location tree gives <see cref="Position"/>.</summary>
    Положение = Position,
    /// <summary>The name the location tree gives <see cref="Weight"/>.</summary>
    Вес = Weight,
    /// <summary>The name the location tree gives <see cref="Analyzer"/>: sensors of quality.</summary>
    Качество = Analyzer,
}
