using System;

namespace Prisarix.ObjectLib.WireCommon.CabelSupply;

/// <summary>
/// Участок цепи
/// </summary>
public sealed class ChainSegment : IChainSegment
{
    /// <summary>
    /// Free-text label; the short-circuit pass fills it as "board; label; device type".
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Активное сопротивление, прямой поледовательности
    /// </summary>
    public double R1 { get; set; }

    /// <summary>
    /// Активное сопротивление, нулевой последовательности
    /// </summary>
    public double R0 { get; set; }

    /// <summary>
    /// Реактивное сопротивление, прямой последовательности
    /// </summary>
    public double X1 { get; set; }

    /// <summary>
    /// Реактивное сопротивление, нулевой последовательности
    /// </summary>
    public double X0 { get; set; }

    /// <summary>
    /// Zero-sequence loop value; the short-circuit pass sets it to the active resistance.
    /// </summary>
    public double ZNull
    {
        get;
        set;
    }

    #region Implementation of IChainSegment

    /// <summary>
    /// Определяет можно ли схлопнуть объект с другим объектом
    /// </summary>
    public bool CanBeCollapsedWith(IChainSegment other)
    {
        // Segments of this type are never merged, so a chain keeps one entry per device.
        return false;
    }

    /// <exception cref="ArgumentException"></exception>
    public IChainSegment CollapseWith(IChainSegment next)
    {
        // Always throws; callers must check CanBeCollapsedWith first, and it is always false for
        // this type.
        throw new ArgumentException($"{GetType()} couldn't be collapsed with {next.GetType()}");
    }

    #endregion
}
