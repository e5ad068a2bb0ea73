namespace Eldeza.ModelsRepository.Connection;

/// <summary>
/// Which objects a read of the repository returns.
/// </summary>
public enum ObjectAccessStrategy
{
    /// <summary> Every object of the kind read. </summary>
    GetAll,
}
