/*
 * Creates level and incline notes, each shifted by a given distance.
 */
namespace Prisarix.Acad
{
    public interface IAcadTextNoteMgr
    {
        void CreateLevelNote(double noteShift);
        void CreateInclineNote(double noteShift);
    }
}
