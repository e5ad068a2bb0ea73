namespace Prisarix.Acad;

/// <summary>
/// Wise object kinds; values are shared with the native core, so keep them unchanged.
/// </summary>
public enum WiseObjectType
{
    /// <summary>
    /// Неопределен
    /// </summary>
    WoUnknown       = -1,

    /// <summary>
    /// Элемент
    /// </summary>
    WoElement       = 1,

    /// <summary>
    /// Послеовательность элементов
    /// </summary>
    WoConnector     = 2,

    /// <summary>
    /// Элемент соединения
    /// </summary>
    WoNode          = 3,

    /// <summary>
    /// Модификатор
    /// </summary>
    WoModifier      = 4,

    /// <summary>
    /// Атрибут
    /// </summary>
    WoAttribute      = 5,

    /// <summary>
    /// Условное графическое обозначение
    /// </summary>
    WoComplex       = 6,

    /// <summary>
    /// Текстовая таблица
    /// </summary>
    WoTexttable     = 7,
    /// <summary>
    /// Контур
    /// </summary>
    WoContour       = 8,
    /// <summary>
    /// Заливка
    /// </summary>
    WoDotfield      = 9,
    /// <summary>
    /// Поясняющая надпись
    /// </summary>
    WoBlockobject    = 10,

    // Other names the callers give to the same types.
    Invalid         = WoUnknown,
    Element         = WoElement,
    wiseElement     = WoElement,
    Node            = WoNode,
    Complex         = WoComplex,
    wiseComplex     = WoComplex,
    AttribText      = WoAttribute,
    wiseConcentr    = WoConnector,
    Descr           = WoTexttable,
    wiseContour     = WoContour,
    wiseDot         = WoDotfield,
    Block           = WoBlockobject,
    wiseBlocks      = WoBlockobject,
    Trace           = WoConnector,   // a pipe trace is a sequence of elements
    WoPipe          = WoConnector,
    TwinStandPipe   = WoComplex,     // two risers in one symbol

    /// <summary>
    /// A node that keeps the connection points of the objects it extends.
    /// </summary>
    ExtNode         = 11,

    // Kinds of placed equipment that the callers tell apart.
    Component       = 12,
    Pad             = 13,
    CollectionNode  = 14,
    UNIT            = 15,
    BOARD           = 16,
    POSTAMENT       = 17,
    Opening         = 18,

    // The CAE callers' kinds: the room contour is a contour; the kinds a note is offered for (equipment,
    // notation, room, 3D fragment), the horizontal element of the one-plane check, the wall-mounted node
    // that is moved to a wall, and the auxiliary object of the room-zone editor.
    RoomContour     = WoContour,
    EQUIPMENT       = 19,
    NOTATION        = 20,
    ROOM            = 21,
    FRAG_3D         = 22,
    HorizElement    = 23,
    Sm              = 24,
    otAuxiliary     = 25
}
