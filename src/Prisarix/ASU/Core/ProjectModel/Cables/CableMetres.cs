using System;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

public static class CableMetres
{
    /// <summary>
    /// Rounding to the cent first keeps float noise from adding a metre.
    /// </summary>
    private const int Digits = 2;

    /// <summary>
    /// The whole metres a length has to be ORDERED as: rounded to the cent first, then
    /// raised to the next whole metre.
    /// </summary>
    public static int ToOrder(double metres)
        => (int)Math.Ceiling(Math.Round(metres, Digits));
}
