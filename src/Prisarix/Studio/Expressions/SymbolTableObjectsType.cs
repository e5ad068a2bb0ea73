namespace Prisarix.Studio.Expressions
{
    /// <summary>
    /// Тип переменной выражения.
    /// </summary>
    public enum SymbolTableObjectsType
    {
        /// <summary>Тип не определен: переменную нельзя использовать</summary>
        undef,
        /// <summary>Целое</summary>
        @int,
        /// <summary>Вещественное</summary>
        @double,
        /// <summary>Логическое</summary>
        @bool,
        /// <summary>Строка</summary>
        @void,

        /// <summary>Тип свойства не поддерживается выражениями; то же, что <see cref="undef"/></summary>
        Unknown = undef,
    }
}
