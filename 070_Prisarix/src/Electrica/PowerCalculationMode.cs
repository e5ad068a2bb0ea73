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
   Direct,
   EmergencyTransport,
   Forced,
   MaxIdle,
   NormalTechnologicalMode,
   Picking,
   RT,
   RTM,
   TechnologicalAccidentMode
}
