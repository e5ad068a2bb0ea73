using System.Collections.Generic;
namespace Prisarix.IfcTools
{
    /// <summary>
    /// Результат генерации файла ifc.
    /// </summary>
    internal struct IfcGenerateResult
    {
        /// <summary>
        /// Both lists stay null in a default-constructed struct; the properties then return empty
        /// collections.
        /// </summary>
        private readonly List<string> _criticalErrors;
        private readonly List<string> _errors;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="criticalErrors">Список ошибок, прервавших процесс генерации файла.</param>
        public IfcGenerateResult(IEnumerable<string> criticalErrors)
            : this(criticalErrors, new List<string>())
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="criticalErrors">Список ошибок, прервавших процесс генерации файла.</param>
        /// <param name="errors">Список ошибок, не прервавших процесс генерации файла.</param>
        /// <param name="stream">Поток.</param>
        public IfcGenerateResult(IEnumerable<string> criticalErrors, IEnumerable<string> errors,
            byte[] stream = null)
            : this()
        {
            // Copies the inputs so later changes to the caller's sequences do not affect the
            // result; a null argument throws here.
            _criticalErrors = new List<string>(criticalErrors);
            _errors = new List<string>(errors);
            // May be null, as it is through the one-argument constructor, when no file content was
            // produced.
            OutStream = stream;
        }

        /// <summary>
        /// Список ошибок, которые прервали процесс генерации.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<string>
            CriticalErrors => _criticalErrors?.AsReadOnly() ?? new List<string>().AsReadOnly();

        /// <summary>
        /// Список ошибок генерации, не прервавших процесс генерации.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<string> Errors =>
            _errors?.AsReadOnly() ?? new List<string>().AsReadOnly();

        /// <summary>
        /// Поток с файлом ifc.
        /// </summary>
        public byte[] OutStream { get; }
    }
}
