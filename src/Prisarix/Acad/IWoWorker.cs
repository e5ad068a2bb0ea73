/*
 * Exposes an object's UgoId, visibility, scale, deposit id, type, class, purpose, layer, 3D mode
 * and owning complex id. It also sets or changes the data type, highlights in RGB or clears the
 * highlight, returns its position with a ref flag, sends a move event and changes draw order.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IWoWorker
{
    ObjectId UgoId { get; set; }
    bool Visible { get; set; }
    double ScaleFactor { get; set; }
    int ObjectDepositId { get; set; }
    WiseObjectType WoType { get; set; }
    ClassType WoClass { get; }
    int PurposeType { get; set; }
    bool VolumeIncut { get; set; }
    bool Independence { get; }
    /// <summary>
    /// Id of complex which this object belongs
    /// </summary>
    ObjectId ComplexOwner { get; }

    void SetDataType(string type);
    void ChangeDataType(string type);
    void Highlight(int r, int g, int b);
    void UnhighlightObject();

    string LayerName { get; set; }
    Point3d GetWoPosition(ref bool isPos);
    void SendMoveEvent();
    void SendToBottomZOrder();
    void SendToTopZOrder();
    bool IsNode();
    bool Permanent3DMode { get; set; }
}
