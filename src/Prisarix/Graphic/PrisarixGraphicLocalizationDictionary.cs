/*
 * Keys for the graphic module's localized texts, registered under the dictionary name given in
 * LocalizationEnum, with each member's fallback text in DefaultLocalizeValue. Other enums point at
 * these keys: LineWeigh's EnumAttribute labels Default with ПоУмолчанию, and DbGraphicViews labels
 * its two views with the 3D entries. Members take implicit sequential values from 0 in declaration
 * order, so inserting or reordering a member shifts the number of every later key.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.Graphic
{
    [LocalizationEnum("PrisarixGraphicLocalizationDictionary")]
    public enum PrisarixGraphicLocalizationDictionary
    {
        /// <summary>
        /// Fallback text "By default". LineWeigh uses it for its Default weight, which the aliases
        /// Noen and Weight_UNDEFINED share.
        /// </summary>
        [DefaultLocalizeValue("По умолчанию")]
        ПоУмолчанию,
        [DefaultLocalizeValue("Подстраивать размеры под габариты объекта")]
        ПодстраиватьРазмерыГрафикиПодГабаритыОбъекта,
        [DefaultLocalizeValue("Использовать собственные размеры графики")]
        ИспользоватьСобственныеРазмерыГрафики,
        /// <summary>
        /// Labels DbGraphicViews.DEFAULT; the next entry labels MODEL_3D.
        /// </summary>
        [DefaultLocalizeValue("3D Вид по умолчанию")]
        _3D_Вид_по_умолчанию,
        [DefaultLocalizeValue("3D Вид")]
        _3D_Вид,
        [DefaultLocalizeValue("Не удалось загрузить модель")]
        НеУдалосьЗагрузитьМодель,
        /// <summary>
        /// Six short direction labels of one or two letters each, for top, bottom, front, back,
        /// right and left.
        /// </summary>
        [DefaultLocalizeValue("В")]
        Top_Letter,
        [DefaultLocalizeValue("Н")]
        Bottom_Letter,
        [DefaultLocalizeValue("П")]
        Front_Letter,
        [DefaultLocalizeValue("З")]
        Back_Letter,
        [DefaultLocalizeValue("Пр")]
        Right_Letter,
        [DefaultLocalizeValue("Л")]
        Left_Letter,
        /// <summary>
        /// The {0:0} format shows the value with no decimal digits, so 1234.4 renders as "Длина:
        /// 1234 мм"; the unit text is fixed in the string.
        /// </summary>
        [DefaultLocalizeValue("Длина: {0:0} мм")]
        Длина_0_мм,
        [DefaultLocalizeValue("Глубина: {0:0} мм")]
        Глубина_0_мм,
        [DefaultLocalizeValue("Высота: {0:0} мм")]
        Высота_0_мм,
        /// <summary>
        /// Two placeholders give the lower and upper ends of a range, each without decimals:
        /// arguments -12.3 and 450.6 give "X = [-12; 451]".
        /// </summary>
        [DefaultLocalizeValue("X = [{0:0}; {1:0}]")]
        X_0_1_,
        [DefaultLocalizeValue("Y = [{0:0}; {1:0}]")]
        Y_0_1_,
        [DefaultLocalizeValue("Z = [{0:0}; {1:0}]")]
        Z_0_1_,
        /// <summary>
        /// Color picker texts: by layer, automatic, color theme, standard colors, recent colors, no
        /// color, and more colors.
        /// </summary>
        [DefaultLocalizeValue("По слою")]
        ПоСлою,
        [DefaultLocalizeValue("Автоматически")]
        Автоматически,
        [DefaultLocalizeValue("Тема цвета")]
        ТемаЦвета,
        [DefaultLocalizeValue("Стандартные цвета")]
        СтандартныеЦвета,
        [DefaultLocalizeValue("Последние цвета")]
        ПоследниеЦвета,
        [DefaultLocalizeValue("Нет цвета")]
        НетЦвета,
        [DefaultLocalizeValue("Больше цветов...")]
        БольшеЦветов,
        /// <summary>
        /// Import entries: a general heading, then one entry per source, such as a dwg file, a
        /// block picked on the plan, or several 3d file formats.
        /// </summary>
        [DefaultLocalizeValue("Импорт")]
        Импорт,
        [DefaultLocalizeValue("Импортировать из dwg")]
        ИмпортироватьИзDwg,
        [DefaultLocalizeValue("Выбрать блок на плане")]
        ВыбратьБлокНаПлане,
        [DefaultLocalizeValue("Импортировать из 3ds Max")]
        ИмпортироватьИз3dsMax,
        [DefaultLocalizeValue("Импортировать из STEP")] 
        ИмпортироватьИзStep,
        [DefaultLocalizeValue("Импортировать из .ply")]
        ИмпортироватьИзply,
        [DefaultLocalizeValue("Импортировать из .nff")]
        ИмпортироватьИзnff,
        [DefaultLocalizeValue("Импортировать из .obj")]
        ИмпортироватьИзobj,
        /// <summary>
        /// Dimension captions without numbers, unlike the formatted Длина_0_мм group above.
        /// </summary>
        [DefaultLocalizeValue("Длина")]
        Длина,
        [DefaultLocalizeValue("Глубина")]
        Глубина,
        [DefaultLocalizeValue("Высота")]
        Высота,
        /// <summary>
        /// Transform panel texts: move, scale, dimensions, keep proportions, and enlarge or shrink
        /// by a factor.
        /// </summary>
        [DefaultLocalizeValue("Перемещение")]
        Перемещение,
        [DefaultLocalizeValue("Масштабирование")]
        Масштабирование,
        [DefaultLocalizeValue("Габариты")]
        Габариты,
        [DefaultLocalizeValue("Сохранять пропорции")]
        СохранятьПропорции,
        [DefaultLocalizeValue("Увеличение")]
        Увеличение,
        [DefaultLocalizeValue("Увеличить x")]
        Увеличение_x,
        [DefaultLocalizeValue("Уменьшение")]
        Уменьшение,
        [DefaultLocalizeValue("Уменьшить x")]
        Уменьшение_x,
        /// <summary>
        /// Rotation texts: around each axis, by 90 degrees either way, or by an entered angle.
        /// </summary>
        [DefaultLocalizeValue("Вращение")]
        Вращение,
        [DefaultLocalizeValue("Переместить")]
        Переместить,
        [DefaultLocalizeValue("Вокруг оси OZ")]
        ВокругOZ,
        [DefaultLocalizeValue("Вокруг оси OX")]
        ВокругOX,
        [DefaultLocalizeValue("Вокруг оси OY")]
        ВокругOY,
        [DefaultLocalizeValue("Повернуть")]
        Повернуть,
        [DefaultLocalizeValue("На 90° по часовой стрелке")]
        На90_ПоЧасовойСтрелке,
        [DefaultLocalizeValue("На 90° против часовой стрелки")]
        На90_ПротивЧасовойСтрелки,
        [DefaultLocalizeValue("на угол")]
        НаУгол,
        /// <summary>
        /// Move texts: along each axis, the shift fields, and the words "на" and "мм" that sit on
        /// either side of an entered distance.
        /// </summary>
        [DefaultLocalizeValue("Вдоль оси OZ")]
        ВдольОсиOZ,
        [DefaultLocalizeValue("Сдвиг OZ")]
        СдвигOZ,
        [DefaultLocalizeValue("Вдоль оси OX")]
        ВдольОсиOX,
        [DefaultLocalizeValue("Сдвиг OX")]
        СдвигOX,
        [DefaultLocalizeValue("Вдоль оси OY")]
        ВдольОсиOY,
        [DefaultLocalizeValue("Сдвиг OY")]
        СдвигOY,
        [DefaultLocalizeValue("Перенос на заданную величину")]
        ПереносНаЗаданнуюВеличину,
        [DefaultLocalizeValue("на")]
        на,
        [DefaultLocalizeValue("мм")]
        мм,
        /// <summary>
        /// Placement against the coordinate planes: below, above or centred on XOY, and behind, in
        /// front of or centred on YOZ and XOZ.
        /// </summary>
        [DefaultLocalizeValue("Поместить под XOY")]
        ПереместитьПодXOY,
        [DefaultLocalizeValue("Поместить над XOY")]
        ПереместитьНадXOY,
        [DefaultLocalizeValue("Поместить середину на XOY")]
        ПереместитьСерединуНаXOY,
        [DefaultLocalizeValue("Поместить за YOZ")]
        ПереместитьЗаYOZ,
        [DefaultLocalizeValue("Поместить перед YOZ")]
        ПереместитьПередYOZ,
        [DefaultLocalizeValue("Поместить середину на YOZ")]
        ПереместитьСерединуНаYOZ,
        [DefaultLocalizeValue("Поместить за XOZ")]
        ПереместитьЗаXOZ,
        [DefaultLocalizeValue("Поместить перед XOZ")]
        ПереместитьПередXOZ,
        [DefaultLocalizeValue("Поместить середину на XOZ")]
        ПереместитьСерединуНаXOZ,
        [DefaultLocalizeValue("Поместить относительно YOZ")]
        ПоместитьОтносительноYOZ,
        [DefaultLocalizeValue("Поместить относительно XOZ")]
        ПоместитьОтносительноXOZ,
        [DefaultLocalizeValue("Поместить относительно XOY")]
        ПоместитьОтносительноXOY,
        /// <summary>
        /// Takes one {0} argument placed after the word for color.
        /// </summary>
        [DefaultLocalizeValue("Цвет {0}")]
        Цвет_0,
        [DefaultLocalizeValue("Цвета")]
        Цвета,
        /// <summary>
        /// IFC import entry, followed by error texts for damaged or unknown files, IFC files
        /// without graphic objects, and STEP or IFC read failures.
        /// </summary>
        [DefaultLocalizeValue("Импортировать из IFC")]
        ИмпортироватьИзIfc,
        [DefaultLocalizeValue("Файл поврежден или имеет неизвестный формат")]
        ФайлПоврежденИлиИмеетНеизвестныйФормат,
        [DefaultLocalizeValue("В IFC файле отсутствуют графические объекты")]
        ВIfcФайлеОтсутствуютГрафическиеОбъекты,
        [DefaultLocalizeValue("Ошибка при чтении step файла")]
        ОшибкаПриЧтенииStepФайла,
        [DefaultLocalizeValue("Ошибка при чтении ifc файла")]
        ОшибкаПриЧтенииIfcФайла,
        /// <summary>
        /// Simplification dialog texts: heading, revert, simplify, accept and cancel.
        /// </summary>
        [DefaultLocalizeValue("Упрощение")]
        Упрощение,
        [DefaultLocalizeValue("Вернуть")]
        Вернуть,
        [DefaultLocalizeValue("Упростить")]
        Упростить,
        [DefaultLocalizeValue("Принять")]
        Принять,
        [DefaultLocalizeValue("Отменить")]
        Отменить,
        /// <summary>
        /// Graphic compression texts; СжатоГрафики_0 takes one {0} argument.
        /// </summary>
        [DefaultLocalizeValue("Сжать графику")]
        СжатьГрафику,
        [DefaultLocalizeValue("Сжатие графики")]
        СжатиеГрафики,
        [DefaultLocalizeValue("Сжато графики: {0}.")]
        СжатоГрафики_0,
        [DefaultLocalizeValue("Ширина")]
        Ширина,
        [DefaultLocalizeValue("Диаметр")]
        Диаметр,
        /// <summary>
        /// From here on, the fallback texts are English phrases spelled out from the member names,
        /// such as "Auto select size" for AutoSelectSize.
        /// </summary>
        [DefaultLocalizeValue("Auto select size")]
        AutoSelectSize,
        [DefaultLocalizeValue("Caption 30")]
        Caption30,
        [DefaultLocalizeValue("Choose graphic file")]
        ChooseGraphicFile,
        [DefaultLocalizeValue("Compress graphic context menu item final message")]
        CompressGraphicContextMenuItemFinalMessage,
        [DefaultLocalizeValue("Compress graphic context menu item header text")]
        CompressGraphicContextMenuItemHeaderText,
        [DefaultLocalizeValue("Compress graphic context menu item text")]
        CompressGraphicContextMenuItemText,
        /// <summary>
        /// These coordinate texts take plain {0} and {1} placeholders with no format, so numbers
        /// print in their type's default form rather than rounded like the {0:0} entries.
        /// </summary>
        [DefaultLocalizeValue("Coord X {0} {1}")]
        CoordX,
        [DefaultLocalizeValue("Coord Y {0} {1}")]
        CoordY,
        [DefaultLocalizeValue("Coord Z {0} {1}")]
        CoordZ,
        [DefaultLocalizeValue("Coordinate X open gl geometry 3 D view control {0} {1}")]
        CoordinateX_OpenGlGeometry3DViewControl,
        [DefaultLocalizeValue("Coordinate Y open gl geometry 3 D view control {0} {1}")]
        CoordinateY_OpenGlGeometry3DViewControl,
        [DefaultLocalizeValue("Coordinate Z open gl geometry 3 D view control {0} {1}")]
        CoordinateZ_OpenGlGeometry3DViewControl,
        [DefaultLocalizeValue("Db graphic color string {0}")]
        DbGraphic_Color_String,
        /// <summary>
        /// Dimension texts take a single unformatted {0}.
        /// </summary>
        [DefaultLocalizeValue("Dimension X open gl geometry 3 D view control {0}")]
        DimensionX_OpenGlGeometry3DViewControl,
        [DefaultLocalizeValue("Dimension Y open gl geometry 3 D view control {0}")]
        DimensionY_OpenGlGeometry3DViewControl,
        [DefaultLocalizeValue("Dimension Z open gl geometry 3 D view control {0}")]
        DimensionZ_OpenGlGeometry3DViewControl,
        /// <summary>
        /// Messages that a file is not compatible, named after the format letters they contain.
        /// </summary>
        [DefaultLocalizeValue("File not NFC compatible")]
        FileNotNFCCompatible,
        [DefaultLocalizeValue("File not STP compatible")]
        FileNotSTPCompatible,
        /// <summary>
        /// Message02 and Message03 have only their own names as fallback text.
        /// </summary>
        [DefaultLocalizeValue("Message 02")]
        Message02,
        [DefaultLocalizeValue("Message 03")]
        Message03,
        /// <summary>
        /// Size texts, each taking one unformatted {0}.
        /// </summary>
        [DefaultLocalizeValue("Size X {0}")]
        SizeX,
        [DefaultLocalizeValue("Size Y {0}")]
        SizeY,
        [DefaultLocalizeValue("Size Z {0}")]
        SizeZ,
    }
}
