namespace Prisarix.Acad;

public enum ConnectionType
{
    /// <summary>
    /// Not flags: ConnVertex is 4 and ConnAttribute is 5.
    /// </summary>
    ConnNone = -1,
    ConnNode = 1,      // Соединение с узлом
    ConnSegment = 2,   // Соединение с сегментом
    ConnVertex = 4,    // Соединение с вершиной полилинии
    ConnAttribute = 5, // Соединение с атрибутом
}
