using Prisarix.Acad.Localization;
using Prisarix.Reflection;

namespace Prisarix.Acad
{
    /// <summary>Типы объектов модели</summary>
    public enum ModelObjects
    {
        /// <summary>Сегмент вертикальной стойки</summary>
        VerticalStructSegment = 150,

        /// <summary>Соединение вертикальной стойки</summary>
        VerticalStructLinkUp = 151,

        /// <summary>Стык вертикальной стойки с объектом</summary>
        VerticalStructObjectJoint = 152,

        /// <summary>Потребитель вертикальной стойки</summary>
        VerticalStructConsumer = 153,

        /// <summary>Разрезанный сегмент вертикальной стойки</summary>
        VerticalStructCutSegment = 154,

        /// <summary>Стык данных</summary>
        DataJoint = 155,

        /// <summary>Сегмент трассы</summary>
        TraceSegment = 156
    }
}
