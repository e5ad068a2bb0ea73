using System.IO;

namespace Prisarix.Studio.Expressions
{
    /// <summary>
    /// Ошибки разбора выражения: считаются и, если задан поток, пишутся в него строками вида
    /// "-- line 1 col 5: сообщение".
    /// </summary>
    public class Errors
    {
        private const string MessageFormat = "-- line {0} col {1}: {2}";

        /// <summary>
        /// Количество ошибок
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Поток для сообщений; null – сообщения только считаются.
        /// </summary>
        public TextWriter ErrorStream { get; set; }

        /// <summary>
        /// Синтаксическая ошибка
        /// </summary>
        public void SynErr(int line, int col, string message)
        {
            Write(line, col, message);
        }

        /// <summary>
        /// Смысловая ошибка (неизвестная переменная, несовместимые типы)
        /// </summary>
        public void SemErr(int line, int col, string message)
        {
            Write(line, col, message);
        }

        private void Write(int line, int col, string message)
        {
            ErrorStream?.WriteLine(MessageFormat, line, col, message);
            Count++;
        }
    }
}
