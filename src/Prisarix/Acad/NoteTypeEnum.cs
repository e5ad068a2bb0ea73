using Prisarix.Studio.Forms;

namespace Prisarix.Acad
{
  /// <summary> Тип описания пояснения
  /// </summary>
  public enum NoteTypeEnum
  {
    /// <summary>Метка</summary>
    WS_LABEL_NOTE = 1,
    /// <summary>Метка диаметра</summary>
    WS_LABEL_DIAM_NOTE,
    /// <summary>Метка высоты</summary>
    WS_LABEL_HEIGHT_NOTE,
    /// <summary>Диаметр</summary>
    WS_DIAM_NOTE,
    /// <summary>Уровень</summary>
    WS_LEVEL_NOTE,
    /// <summary>Тип 1</summary>
    WS_TYPE_1 = 20,
    /// <summary>Тип 2</summary>
    WS_TYPE_2,
    /// <summary>Тип 3</summary>
    WS_TYPE_3,
    /// <summary>Тип 4</summary>
    WS_TYPE_4,
    /// <summary>Тип 5</summary>
    WS_TYPE_5,
    /// <summary>Тип 6</summary>
    WS_TYPE_6,
    /// <summary>Тип 7</summary>
    WS_TYPE_7,
    /// <summary>Тип 8</summary>
    WS_TYPE_8,
    /// <summary>Тип 9</summary>
    WS_TYPE_9,
    /// <summary>Уклон</summary>
    WS_INCLINE_NOTE = 30,
    /// <summary>Выключатель</summary>
    EL_SWITCH_NOTE = 40,
    /// <summary>Номер группы</summary>
    EL_GROUP_NOTE,
    /// <summary>Линия</summary>
    EL_THREAD_NOTE,
    /// <summary>Именование сетей</summary>
    EL_TRACE_NAME_NOTE,
    /// <summary>Разрывы линии</summary>
    EL_THREAD_CUTS,
    /// <summary>Тип 2</summary>
    OPS_TYPE_2,

    // Members the callers name beyond the ones above.
    AVGroup = 46,
    AVSection = 47,
    SchemaWire = 48,
    SchemaWireGLB = 49,
    WireSelection = 50,
    Маркировка_проводов = 51,
    Список_оборуд = 52,
    Ugo = 53,
    ScsNodeDataSkippedCharactersPattern = 54,
    ScsDataLineSkippedCharactersPattern = 55,
    LineType = 56,

    // The note converter kinds the fire alarm and cable system installers register.
    Title = 57,
    CountOfModules = 58,
    СountСlots = 59,
    Address = 60
  }
}
