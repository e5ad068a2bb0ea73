/*
 * Holds one log message and its output level, both fixed at construction. Every read of ColorBrush
 * derives a display brush from Level, so the colour always matches the level.
 */
using Evos.Api.Model.Output;
using System.Windows.Media;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels
{
    /// <summary>
    /// Модель вывода сообщения.
    /// </summary>
    public sealed class LogMessageViewModel
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public LogMessageViewModel(string message, OutputLevel level)
        {
            Message = message;
            Level = level;
        }
        #region Свойства
        /// <summary>
        /// Сообщение.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Уровень ошибки.
        /// </summary>
        public OutputLevel Level { get; }

        /// <summary>
        /// Кисть цвета.
        /// </summary>
        public SolidColorBrush ColorBrush
        {
            get
            {
                // Warn maps to dark orange and Error to red; Info and any other level fall through
                // to black.
                return Level switch
                {
                    OutputLevel.Warn => Brushes.DarkOrange,
                    OutputLevel.Error => Brushes.Red,
                    _ => Brushes.Black
                };
            }
        }
        #endregion
    }
}
