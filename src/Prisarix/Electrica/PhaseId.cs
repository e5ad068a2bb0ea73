namespace Prisarix.Electrica;

/// <summary>
/// Ids of the conductors as the thread labels carry them (<see cref="Prisarix.SCS.ThreadLabel.Id"/>),
/// as constants for switches over a thread's id.
/// </summary>
public static class PhaseId
{
    public const int A = 0;

    public const int B = 1;

    public const int C = 2;

    public const int N = 3;

    public const int PE = 4;

    public const int PEN = 5;
}
