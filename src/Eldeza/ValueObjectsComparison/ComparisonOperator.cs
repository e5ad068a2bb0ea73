namespace Eldeza.ValueObjectsComparison;

/// <summary>
/// How two values are compared.
/// </summary>
public enum ComparisonOperator
{
    Equal,
    NotEqual,
    Less,
    LessOrEqual,
    Greater,
    GreaterOrEqual,
}
