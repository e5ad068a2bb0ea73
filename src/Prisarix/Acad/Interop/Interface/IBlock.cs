using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Интерфейс для работы с блоком
    /// </summary>
    [NativeAPI]
    public interface IBlock : IWidget, IObject
    {
        /// <summary>
        /// Смещает по заданным координатам элементы директории и его владельца в дочерних элементах
        /// </summary>
        /// <param name="point2Dto">Новые координаты для элементов</param>

        void SetPos(Point2Dto point2Dto);

        /// <summary>
        /// Возвращает параметры размера очереди C
        /// </summary>
        /// <returns>Имеющие размеры элементы очереди и её владельца</returns>
        Point2Dto GetSize();

        /// <summary>
        /// Возвращает параметры габаритов и координаты очереди
        /// </summary>
        /// <returns>Прямоугольник объекта</returns>
        RectDto GetRect();

        /// <summary>
        /// Выдаёт количество элементов в очереди 
        /// </summary>
        /// <returns>количество элементов в очереди</returns>
        int GetWidgetCount();

        /// <summary>
        /// Выдаёт элемент по его индексу в очереди 
        /// </summary>
        /// <param name="id">Индекс элемента в очереди</param>
        /// <returns>Элемент лежащий по заданному индексу в очереди</returns>
        WidgetPtr GetWidget(int id);

        /// <summary>
        /// Выдаёт элемент по его имени в очереди 
        /// </summary>
        /// <param name="id">Имя искомого элемента в очереди</param>
        /// <returns>Элемент с заданным именем</returns>
        WidgetPtr GetWidget([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string id);

        /// <summary>
        /// Устанавливает масштаб отображения программного элемента
        /// </summary>
        /// <param name="x">Масштабный коэффициент по оси Х</param>
        /// <param name="y">Масштабный коэффициент по оси Y</param>
        void SetScale(double x, double y);



        /// <summary>
        /// стирает объект
        /// </summary>
        /// <returns>Код ошибки</returns>
        ErrCode Erase();

        /// <summary>
        /// Помещает данный элемент в блок, делает его содержимое видимым и удаляет его из дерева объектов
        /// </summary>
        /// <param name="strName">Имя, которое присвоится блоку</param>
        /// <param name="point2Dto">Отмещения объекта относительно функциональных координат</param>
        /// <param name="needAlign">Использовать ли для АВТОКАДА, выравнивание относительно нуля (скрывает dimBlock)</param>
        BlockPtr MakeBlock([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string strName,
            [Ref] Point2Dto point2Dto, bool needAlign);

        /// <summary>
        /// Помещает данный элемент в блок, делает его содержимое видимым и удаляет его из дерева объектов
        /// </summary>
        /// <param name="strName">Имя, которое присвоится блоку</param>
        /// <param name="blockName">Имя, которое присвоится блоку ПРИМ.: ДЛЯ АВТОКАДА ПЕРВЫЙ АРГУМЕНТ КЛАССОВО ИД</param>
        /// <param name="point2Dto">Отмещение объекта относительно функциональных координат</param>
        BlockPtr MakeBlock([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string strName, [MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string blockName,
            [Ref] Point2Dto point2Dto);

        /// <summary>
        /// Создает и возвращает новый программный объект линия
        /// </summary>
        /// <param name="point2Dto1">Точка, с которой линия начинается</param>
        /// <param name="point2Dto2">Точка, которой линия заканчивается</param>
        /// <param name="fWidth1">Ширина линии в начале в мм</param>
        /// <param name="fWidth2">Ширина линии в конце в мм</param>
        LinePtr MakeLine([Ref] Point2Dto point2Dto1, [Ref] Point2Dto point2Dto2, double fWidth1, double fWidth2);

        /// <summary>
        /// Создает и возвращает новый программный объект текст
        /// </summary>
        /// <param name="point2Dto">Координата текста в пространстве</param>
        /// <param name="strStyle">Имя используемого TEXTSTYLE текста</param>
        /// <param name="strText">Отображаемое содержимое</param>
        TextPtr MakeText([Ref] Point2Dto point2Dto, [MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string strStyle,
            [MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string strText);

        /// <summary>
        /// Создает и возвращает новый программный объект таблица
        /// </summary>
        /// <param name="point2Dto">Координаты таблицы в пространстве</param>
        TablePtr MakeTable([Ref] Point2Dto point2Dto);

        /// <summary>
        /// Разбрасывает блок, закидывая элементы директории блока в дерево объектов
        /// </summary>
        void Explode();
    }
}
