using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Условное графическое обозначение на листе и его геометрия.</summary>
public sealed record DrawnSymbol(SymbolTag Tag, Point3d Center)
{
    /// <summary>Допуск расстояния от домашнего положения, мм.</summary>
    private const double MoveTolerance = 0.5;

    /// <summary>Перенесено со стандартного положения на листе.</summary>
    public bool Moved => !Center.Equals(Tag.Home, MoveTolerance);
}
