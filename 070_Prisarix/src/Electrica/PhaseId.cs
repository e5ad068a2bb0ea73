namespace Prisarix.Electrica;

/// <summary>
/// Ids of the phase conductors A, B and C as the thread labels carry them
/// (<see cref="Prisarix.SCS.ThreadLabel.Id"/>).
/// </summary>
public static class PhaseId
{
    public const int A = 0;

    public const int B = 1;

    public const int C = 2;
}
