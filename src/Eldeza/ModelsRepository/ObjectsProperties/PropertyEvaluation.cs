namespace Eldeza.ModelsRepository.ObjectsProperties;

/// <summary>
/// The value read from a property instance: the value, or none when the property holds no value.
/// </summary>
public readonly struct PropertyEvaluation<T>
{
    public PropertyEvaluation(T value)
    {
        Value = value;
        HasValue = true;
    }

    /// <summary> False when the property holds no value. </summary>
    public bool HasValue { get; }

    /// <summary> The value, or the default of <typeparamref name="T"/> when there is none. </summary>
    public T? Value { get; }
}
