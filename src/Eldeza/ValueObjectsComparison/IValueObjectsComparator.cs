namespace Eldeza.ValueObjectsComparison;

/// <summary>
/// Compares two values of one value-object type.
/// </summary>
public interface IValueObjectsComparator
{
    /// <summary> True when <paramref name="left"/> and <paramref name="right"/> satisfy <paramref name="comparisonOperator"/>. </summary>
    bool IsConditionTrue(ComparisonOperator comparisonOperator, object left, object right);
}
