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
    Contain = 3,       // Соединение вложенного объекта с объектом, который его содержит
    Link = 6,          // Соединение связи между объектами
    TraceUp = 7,       // Соединение вертикальной трассы с трассой этажа выше
    In = 8,            // Входное соединение
    WaterFlow = 9,     // Точка подключения трубы теплоносителя к прибору (коллектору, радиатору, регистру)
    dsoSignal = 10,    // Сигнальная точка подключения устройства

    // Other names the callers give to the same types.
    Undefined = ConnNone,
    ConnectionTypeUnknown = ConnNone,
    ct_None = ConnNone,
    Node = ConnNode,
    Normal = ConnNode,
    VisibleConnectionPoint = ConnNode,
    Contact = ConnSegment,
    Vertex = ConnVertex,
    CT_GENERIC = ConnNode,
    Connect = ConnNode,            // a vertical trace joins a net node
    Extension = ConnAttribute,     // the extension line of a note ends at an attribute connection
    Coolant = WaterFlow,
    Start = WaterFlow,
}
