/*
 * Prompts the user, with a prompt text, to pick entities, objects, blocks, a curve, a point or an
 * angle. Picks come back as GlobalId values or arrays; points and angles come back through out
 * parameters, beside an ErrCode. SelectEntityInsidePolygon picks by polygon points with a cross
 * flag.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IScaledSelectionService
{
    GlobalId SelectEntity(string prompt);
    GlobalId[] SelectEntitySet(string prompt);
    GlobalId[] SelectEntityInsidePolygon(Point3d[] poligonPts, bool cross);
    GlobalId SelectWo(string prompt);
    GlobalId[] SelectWoSet(string prompt);
    GlobalId[] SelectWoSet(string prompt, bool cleanSS);
    GlobalId SelectBlock(string prompt, ref GlobalId referenceId);
    GlobalId SelectBlock(string prompt);
    ObjectId SelectCurve();

    /// <summary>
    /// Ask User to select cad point
    /// </summary>
    ErrCode SelectUserPoint(out Point3d pos, string userPrompt);
    /// <summary>
    /// Ask User to select wo point
    /// </summary>
    ErrCode SelectUserPoint(out Point3d pos, bool isOsnap, string userPrompt);
    ErrCode SelectUserPoint(Point3d startPos, out Point3d pos, string userPrompt);
    ErrCode SelectAngle(Point3d pos, out double angle, string userPrompt);
}
