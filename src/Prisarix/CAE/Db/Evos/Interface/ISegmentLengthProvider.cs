namespace Prisarix.CAE.Db.Evos.Interface;

/// <summary>
/// Only a getter is exposed, so the implementing object fixes the length.
/// </summary>
public interface ISegmentLengthProvider
{
    /// <summary>
    /// Длина сегмента одного элемента иморта в Евос
    /// </summary>
    double SegLength { get; }
}
