using Prisarix.Acad.Interop.Enum;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadWoIfaces
{
    /// <summary>
    /// Интерфейс описывающий выноску отображаемую на графике  F
    /// </summary>
    public interface IWoCadTextNote
    {
        /// <summary>
        /// Тип выноски D
        /// </summary>
        int AttrNoteType { get; set; }

        /// <summary>
        /// Имя типа выноски F
        /// </summary>
        string AttrNoteTypeName { get; }

        /// <summary>
        /// Содержимое многострочной выноски F
        /// </summary>
        string[] AttrNoteListContent { get; set; }

        /// <summary>
        /// Нужно ли многострочные выноски подчёркивать D
        /// </summary>
        bool IsUnderlineMl { get; set; }

        /// <summary>
        /// Включено ли автообновление содержимого многострочной выноски F
        /// </summary>
        bool IsAutoUpdate { get; set; }

        /// <summary>
        /// Еть ли ограничение для столбца многострочной выноски F
        /// </summary>
        bool IsMultilineNoteColumnLimited { get; set; }

        /// <summary>
        /// Количество строк в столбце многострочной выноски F
        /// </summary>
        int MultilineNoteColumnLineCount { get; set; }

        /// <summary>
        /// Размещение выноски слева от конечной точки D
        /// </summary>
        bool AttrNoteIsLeft { get; set; }

        /// <summary>
        /// Размещение выноски выше ломаной D
        /// </summary>
        bool AttrNoteIsUp { get; set; }

        /// <summary>
        /// Высота выноски для отображения на графике F
        /// </summary>
        double AttrNoteSize { get; set; }

        /// <summary>
        /// Шрифт выноски для отображения на графике F
        /// </summary>
        string AttrNoteFont { get; set; }

        /// <summary>
        /// Тип стрелки D
        /// </summary>
        int AttrNoteArrowType { get; set; }

        /// <summary>
        /// Поведение выноски линии при изменении длины F
        /// </summary>
        bool AttrNoteAttributeBehavior { get; set; }

        /// <summary>
        /// Рамка выноски D
        /// </summary>
        bool AttrNoteBorder { get; set; }

        /// <summary>
        /// Линия начилась F
        /// </summary>
        bool AttrNoteLine { get; set; }

        /// <summary>
        /// Координата конечной точки выноски F
        /// </summary>
        Point3d AttrNotePosition { get; set; }

        /// <summary>
        /// Для полилинии выноска соединяется со второй точкой F
        /// </summary>
        bool AttrNoteOutLine { get; set; }

        /// <summary>
        /// Маскировать позади расположенную графику F
        /// </summary>
        bool AttrNoteWipeout { get; set; }

        /// <summary>
        /// Смещение выноски от ломаной для отображения на графике F
        /// </summary>
        double AttrNoteShift { get; set; }

        /// <summary>
        /// Настройки канала
        /// </summary>
        NoteLayerRule NoteLayerRule { get; set; }

        /// <summary>
        /// Установить строки выносок
        /// </summary>        
        void SetAttrNoteString(string str1, string str2, string str3);

        /// <summary>
        /// Получить строки выносок
        /// </summary>
        void GetAttrNoteString(ref string str1, ref string str2, ref string str3);

        /// <summary>
        /// Получить значения подчеркивания выносок
        /// </summary>        
        void GetAttrNoteStringBorders(ref bool b1, ref bool b2, ref bool b3);

        /// <summary>
        /// Получить прямоугольник габаритов текста
        /// </summary>
        /// <param name="minPoint">Левый нижний угол габаритов выноски </param>
        /// <param name="maxPoint">Правый верхний угол габаритов выноски </param>
        void GetTextNoteBoundBox(ref Point3d minPoint, ref Point3d maxPoint);

        /// <summary>
        /// Повернуть выноску F
        /// </summary>
        void AttrNoteRotate(double angle, Point3d refVec);

        /// <summary>
        /// установить значения подчеркивания выносок
        /// </summary>
        void SetAttrNoteStringBorders(bool b1, bool b2, bool b3);
    }
}
