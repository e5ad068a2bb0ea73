using System;

namespace Prisarix.Studio.Expressions
{
    /// <summary>
    /// Ошибка, после которой разбор выражения продолжить нельзя (неверный вход сканера).
    /// </summary>
    public class FatalErrorException : Exception
    {
        public FatalErrorException(string message)
            : base(message)
        {
        }
    }
}
