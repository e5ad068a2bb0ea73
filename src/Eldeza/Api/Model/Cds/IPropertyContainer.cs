namespace Eldeza.Api.Model.Cds;

/// <summary>
/// A CDS object that carries property values: the key properties that identify it and the others.
/// </summary>
public interface IPropertyContainer
{
    /// <summary> The values that identify the object in the repository. </summary>
    ICdsPropertyValues KeyProperties { get; }

    /// <summary> The other values. </summary>
    ICdsPropertyValues Properties { get; }
}
