namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Типы объектов условных обозначений схемы.
/// </summary>
public enum SchemeUgoTypes
{
    /// <summary>
    /// These numbers identify object types on sheets, as passed to ObjectsOf. Renumbering stops
    /// matching objects already drawn.
    /// </summary>
    Sheet = 7200,
    Symbol = 7201,
    Lines = 7202
}
