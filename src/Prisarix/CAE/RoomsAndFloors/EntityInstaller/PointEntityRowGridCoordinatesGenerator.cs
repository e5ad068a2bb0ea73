/*
 * Places entities along one row band of an EntitiesGrid, always at the band's centre line, x =
 * RowWidth/2. Single cover spaces entities at twice the half-length, with a margin of one
 * half-length, using SymmetricDistanceDivider. Double cover works with a quarter-length and adds
 * an extra entity beyond each end of the divided positions. This gives the denser spacing that two
 * entities per point need.
 */
using System.Linq;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public sealed class PointEntityRowGridCoordinatesGenerator
{
    public PointEntityRowGridCoordinatesGenerator(bool isDoubleCover, Quantizer quantizer)
    {
        Guard.ThrowIf.Argument.IsNull(quantizer);
        _isDoubleCover = isDoubleCover;
        _quantizer = quantizer;
        _positionGenerator = new SymmetricDistanceDivider(quantizer);
    }

    public void SetEntitiesInRow(EntitiesGridRow gridRow, double halfEntityRectLength)
    {
        if (_isDoubleCover)
        {
            // In double cover, the quarter-length is the unit: spacing and margin become half of
            // the single-cover values.
            SetEntitiesOptimallyDoubleCover(gridRow, halfEntityRectLength / 2.0);
        }
        else
        {
            SetEntitiesOptimallySingleCover(gridRow, halfEntityRectLength);
        }
    }

    private void SetEntitiesOptimallyDoubleCover(EntitiesGridRow gridRow, double quarterEntityRectLength)
    {
        var x = gridRow.RowWidth / 2;
        // This is one third of the row length, rounded up and capped at the quarter-length. For a
        // row of 2 m, a quarter of 1 m and a 0.01 quant, it is 0.67. Since 3·0.67 ≥ 2, the two
        // entities go at 0.67 and 1.34.
        var cellLength = _quantizer.CeilNotBiggerThan(gridRow.RowLength / 3, quarterEntityRectLength);
        if (3 * cellLength >= gridRow.RowLength)
        {
            gridRow.AddEntity(cellLength, x);
            gridRow.AddEntity(2 * cellLength, x);
            return;
        }
        var parameters = new PlacementParameters(Length: gridRow.RowLength, PlacementDistance: 2 * quarterEntityRectLength
            , Margin: 2 * quarterEntityRectLength);
        var coordinates = _positionGenerator.GeneratePositions(parameters);
        // An extra entity goes halfway between the row start and the first divided position,
        // rounded down.
        gridRow.AddEntity(_quantizer.Floor(coordinates.First() / 2), x);
        foreach (var position in coordinates)
        {
            gridRow.AddEntity(position, x);
        }
        // Another extra entity goes halfway between the last divided position and the row end,
        // rounded up.
        gridRow.AddEntity(_quantizer.Ceil(coordinates.Last() + (gridRow.RowLength - coordinates.Last()) / 2), x);
    }

    private void SetEntitiesOptimallySingleCover(EntitiesGridRow gridRow, double halfEntityRectLength)
    {
        var parameters = new PlacementParameters(Length: gridRow.RowLength, PlacementDistance: 2 * halfEntityRectLength,
            Margin: halfEntityRectLength);
        var coordinates = _positionGenerator.GeneratePositions(parameters);
        foreach (var position in coordinates)
        {
            gridRow.AddEntity(position, gridRow.RowWidth / 2.0);
        }
    }

    private readonly SymmetricDistanceDivider _positionGenerator;
    private readonly Quantizer _quantizer;
    private readonly bool _isDoubleCover;
}
