using System;

namespace Prisarix.CAE.IFaces
{
    /// <summary>
    /// Простой конвертер данных. Для него не поддерживается:
    ///     - запрос данных от пользователя
    ///     - вывод списка возможных ошибок до его выполнения
    ///     - вывода в буфер консоли промежуточных результатов
    /// Отлично подходит, например, для конвертации одного типа в другой одного типа (для дальнейшей передачи в какую-то другую коневертацию):
    ///     - Преобразование DataRow в NamedPackage
    /// </summary>
    public interface ISimpleConverter
    {
        /// <summary>
        /// Runs the whole conversion in one call with no user input.
        /// </summary>
        void Convert();
    }
}
