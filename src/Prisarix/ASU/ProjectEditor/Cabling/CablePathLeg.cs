using System.Text;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
/// Плечо пути кабеля — его отрезок на одном листе.
/// </summary>
/// <param name="Sheet">Имя листа, или пусто, когда путь идёт по тому же листу, что и предыдущее плечо.</param>
/// <param name="Through">Оборудование и порты прохождения на листе.</param>
/// <param name="Length">Длина трассы на листе, м.</param>
public sealed record CablePathLeg(string Sheet, string Through, string Length)
{
    /// <inheritdoc />
    public override string ToString()
    {
        // Same shape as the record default: "CablePathLeg { Sheet = ..., ... }".
        var builder = new StringBuilder();
        builder.Append(nameof(CablePathLeg));
        builder.Append(" { ");
        // PrintMembers returns false when there is nothing to print, which keeps "{ }" from
        // gaining an extra space.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }
}
