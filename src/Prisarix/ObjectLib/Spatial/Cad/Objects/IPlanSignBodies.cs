namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// Restores the body (the drawn symbol) of a plan sign from the spatial model.
/// </summary>
public interface IPlanSignBodies
{
    /// <summary>
    /// False when the model holds nothing to restore the sign from.
    /// </summary>
    bool Restore(PlanSignNode sign);
}
