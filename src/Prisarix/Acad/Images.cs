namespace Prisarix.Acad
{
  /// <summary>
  /// Изображения Toolware
  /// </summary>
  public enum Images
  {
    /// <summary>Папка утилит</summary>
    UtilityContainer,
    /// <summary>Набор утилит</summary>
    UtilitySet,
    /// <summary>Утилита</summary>
    UtilityUnit,
    /// <summary>База УГО</summary>
    UgoDb,
    /// <summary>Редактировать</summary>
    Edit,
    /// <summary>Обновить</summary>
    Update,
    /// <summary>Чертеж</summary>
    Dwg,
    /// <summary>Удалить</summary>
    Remove,
    /// <summary>Добавить утилиту</summary>
    AddUtility,
    /// <summary>Папка</summary>
    Folder,
    /// <summary>Материал</summary>
    Material,
    /// <summary>Вертикальная стойка</summary>
    VerticalStand,
    /// <summary>Здание</summary>
    Building,
    /// <summary>Отображение на плане</summary>
    ShowOnPlan,
    /// <summary>Переименовать стойку</summary>
    RenameStand,
    /// <summary>Сегмент</summary>
    VS_Segment,
    /// <summary>Разрезанный сегмент</summary>
    VS_CutSegment,
    /// <summary>Соединение</summary>
    VS_Linkup,
    /// <summary>Соединение - нижний угол</summary>
    VS_LinkupDownAngle,
    /// <summary>Соединение - нижняя заглушка</summary>
    VS_LinkupDownCork,
    /// <summary>Соединение - верхний угол</summary>
    VS_LinkupUpAngle,
    /// <summary>Соединение - верхняя заглушка</summary>
    VS_LinkupUpCork,
    /// <summary>Стык</summary>
    VS_Joint,
    /// <summary>Потребитель</summary>
    VS_Consumer,
    /// <summary>Чертеж - синий</summary>
    DwgBlue,
    /// <summary>Выноска атрибутов</summary>
    AttributeNote,

    // Menu and tree icons the cable, heating and fire alarm parts take from here.
    Device_Board_Jack_Antenna,
    MenuShow,
    tool_undo,
    wire_err_end,
    cloud_56,
    Refresh,
    MoveUp,
    MoveDown,
    insert,
    insert_after,
    VerticalPost,
    VerticalPostUp,
    VerticalPostDown,
    Cross,
    OpsCableUnion,
    mark_with_text,
    ChooseNotifierAxe,
    UpdateSoundZone,
    SoundMap_Legend,
    SoundMap_Grid,
    AppInImage,
    AppOutImage,
    AppSwitchSectionImage,

    // Tree, tool bar and menu icons of the CAE and heating parts.
    /// <summary>Проект (набор комплектации)</summary>
    AcadProject,
    /// <summary>Индивидуальная комплектация задана</summary>
    CollectionFull,
    /// <summary>Редакция объекта</summary>
    РедакцияОбъекта,
    /// <summary>Показать список</summary>
    SHOW_LIST,
    /// <summary>Комплектация (the SCS canal unit)</summary>
    Config,
    /// <summary>Спецификация (the SCS canal utility)</summary>
    Spec,
  }
}
