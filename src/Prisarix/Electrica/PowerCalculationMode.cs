namespace Prisarix.Electrica;

/// <summary>
/// Normal or emergency operating mode for the load calculation.
/// </summary>
public enum PowerCalculationMode
{
   /// <summary>
   /// Нормальный режим
   /// </summary>
   Normal,

   /// <summary>
   /// Аварийный
   /// </summary>
   TechEmergency,

   // Members the callers name beyond the ones above (explicit values: the aliases below took no number of their own).
   EmergencyTransport = 3,
   RT = 6,
   RTM = 7,

   // The technical task form's names of the two modes above: it calculates a board winter and summer under its maximum
   // idle and picking modes, in the order of the report's direct and forced results, and hands them to the power report,
   // whose RTM view takes the first design-load result as its root.
   DesignLoad = Normal,
   MaxIdle = Normal,
   Picking = TechEmergency,

   // The reports' names of the two modes above: the power report asks a feeder for its direct and forced results and
   // titles them normal technological mode and technological accident mode.
   Direct = Normal,
   Forced = TechEmergency,
   NormalTechnologicalMode = Normal,
   TechnologicalAccidentMode = TechEmergency
}
