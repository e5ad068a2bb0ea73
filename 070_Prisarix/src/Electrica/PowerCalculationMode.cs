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

   // Members the callers name beyond the ones above.
   DesignLoad,
   EmergencyTransport,
   MaxIdle,
   Picking,
   RT,
   RTM,

   // The reports' names of the two modes above: the power report asks a feeder for its direct and forced results and
   // titles them normal technological mode and technological accident mode.
   Direct = Normal,
   Forced = TechEmergency,
   NormalTechnologicalMode = Normal,
   TechnologicalAccidentMode = TechEmergency
}
