using Prisarix.Acad;

namespace Prisarix.OPS.Interfaces.SoundMap;
public interface ISoundMapDotField :
      IAcadNode
{
    /// <summary>
    /// Минимум звукового объема сетки в точках
    /// </summary>
    public double MinSound { get; }

    /// <summary>
    /// Максимум звукового объема сетки в точках
    /// </summary>
    public double MaxSound { get; }
}
