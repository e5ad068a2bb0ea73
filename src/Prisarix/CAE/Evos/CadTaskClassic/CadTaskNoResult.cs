namespace Prisarix.CAE.Evos.CadTaskClassic;

/// <summary>
/// Placeholder result of a task that returns nothing: the non-generic task builder runs a
/// <see cref="CadTaskMethodBuilder{T}"/> of this type and never reads the value.
/// </summary>
internal struct CadTaskNoResult
{
}
