/*
 * One view part bound to a handle and a layer, set from a 3D parts wrapper. It is moved by X, Y
 * and Z offsets and rotated by alpha, beta and gamma angles, which can be read back or reset.
 */
namespace Prisarix.Acad;

public interface IViewPart
{
    HandleId ObjectHandle { get; set; }
    string LayerName { get; set; }
    void SetViewPart(Prisarix.Acad.CadWoIfaces.IWoCadView3DParts woWrap);
    void Move(double moveX, double moveY, double moveZ);
    void Rotate(double alpha, double beta, double gamma);
    void ResetRotation();
    bool IsEmpty { get; }
    bool Is3DRotateByUgo { get; }

    double AlphaRot { get; }
    double BetaRot { get; }
    double GammaRot { get; }
}
