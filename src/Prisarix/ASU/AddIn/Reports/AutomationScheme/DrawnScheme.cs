/*
 * Holds the placed symbols of a function scheme, indexed by their tag key, and answers where a
 * device or action was moved to, which may be no point at all.
 */
using System.Collections.Immutable;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Итог расстановки функциональной схемы: фигуры и обозначения на отдельных частях с указателями перехода.
/// </summary>
public sealed partial class DrawnScheme
{
    private readonly ConstantDictionary<string, DrawnSymbol> _symbols;

    public DrawnScheme(ImmutableArray<DrawnSymbol> symbols)
    {
        var builder = ConstantDictionary.CreateBuilder<string, DrawnSymbol>();
        foreach (var symbol in symbols)
            builder.TryAdd(symbol.Tag.Key, symbol);
        // The builder becomes the read-only dictionary kept for the object's life.
        _symbols = builder.MoveToConstant();
    }

    /// <summary>
    /// Device and action keys both resolve through their text, so they share one lookup.
    /// </summary>
    public Point3d? MovedToOf(SchemeDeviceKey device) => MovedToOf(device.Text);

    public Point3d? MovedToOf(SchemeActionKey action) => MovedToOf(action.Text);
}
