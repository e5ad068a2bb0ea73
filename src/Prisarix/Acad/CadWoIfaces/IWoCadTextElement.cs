using Prisarix.Acad.Interop.Enum;

namespace Prisarix.Acad.CadWoIfaces
{
    /// <summary>
    /// Интерфейс описывающий текстовый элемент F
    /// </summary>
    public interface IWoCadTextElement 
    {
        /// <summary>
        /// Горизонтальный режим отображения текста D
        /// </summary>
        bool HorizontalMode { get; set; }

        /// <summary>
        /// Текст этим классом размещается на верхней стороне линии D
        /// </summary>
        bool ElementTextUp { get; set; }

        /// <summary>
        /// Размер текста для отображения на графике F
        /// </summary>
        double ElementTextSize { get; set; }

        /// <summary>
        /// Содержимое текстового элемента F
        /// </summary>
        string ElementText { get; set; }

        /// <summary>
        /// Стиль используемый для отображения текстового элемента F
        /// </summary>
        string ElementStyle { get; set; }

        /// <summary>
        /// Текст маскируемый заливкой D
        /// </summary>
        bool ElementWipeout { get; set; }

        /// <summary>
        /// Настройки канала
        /// </summary>
        NoteLayerRule NoteLayerRule { get; set; }
    }
}
