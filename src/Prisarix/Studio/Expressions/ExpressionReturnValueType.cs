namespace Prisarix.Studio.Expressions
{
    /// <summary>
    /// Тип значения выражения.
    /// </summary>
    public enum ExpressionReturnValueType
    {
        undef,
        @int,
        @bool,
        @string,
        @double,
    }
}
