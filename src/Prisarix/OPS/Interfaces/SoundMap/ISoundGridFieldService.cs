/*
 * Declares drawing a sound grid from dot-field install data and a frequency, and deleting one by
 * contour.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.DotFields;
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Interfaces.SoundMap;
public interface ISoundGridFieldService
{
    void DrawGrid(IDotFieldInstallData dotFieldInstallData, SoundFrequency frequency);

    void DeleteGrid(IAreaContour contour);
}
