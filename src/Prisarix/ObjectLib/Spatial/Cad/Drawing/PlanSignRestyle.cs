using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// Применение вида разметки к опознавательному знаку плана. Для маркировки заменяет
/// графику знака и приводит его положение, тело и высоту; прочие виды не применяются.
/// </summary>
public sealed class PlanSignRestyle : IPlaceLookVisitor<bool>
{
    private readonly IPlanSignElements _elements;
    private readonly PlanSignNode      _sign;
    private readonly PlanItem          _item;

    /// <summary>
    /// Создает применение требования к знаку.
    /// </summary>
    /// <param name="elements">Замена и установка показа его графики.</param>
    /// <param name="sign">Знак обновляемого требования.</param>
    /// <param name="item">Сведения требования: положение и высота.</param>
    public PlanSignRestyle(IPlanSignElements elements, PlanSignNode sign, PlanItem item)
    {
        Guard.ThrowIf.Argument.IsNull(elements);
        Guard.ThrowIf.Argument.IsNull(sign);
        Guard.ThrowIf.Argument.IsNull(item);
        _elements = elements;
        _sign     = sign;
        _item     = item;
    }

    /// <inheritdoc />
    public bool Mark(MarkLook look)
    {
        Guard.ThrowIf.Argument.IsNull(look);
        // If the graphics cannot be replaced, nothing else about the sign is changed and the look
        // counts as not applied.
        if (!_elements.Restyle(_sign, look))
            return false;
        if (!_sign.Pose.IsNear(_item.Pose))
        {
            // Links are captured before the move so they can be made to follow the sign's new
            // position and rotation.
            var links = SignLinks.Of(_sign);
            _sign.MoveToPosition(new Prisarix.Utils.Point3d.Point3d(_item.Pose.X, _item.Pose.Y, 0));
            _sign.Turn(_item.Pose.Rotation);
            SignLinks.Follow(_sign, links);
            // Linker events are processed right after the move so dependent objects catch up
            // before the body and height are set.
            _sign.Net.ObjectLinker.CheckEvents();
        }
        // Both flags are read before Put and Height change them; they decide whether the body must
        // be shown again at the end.
        var heightMove = !_sign.StandsAtHeight;
        var bodyMove   = !_sign.Carries(_item.Body);
        if (bodyMove || heightMove)
            PlanSignBody.Put(_sign, _item.Body);
        var fit = _sign.Fit(look.Size);
        _sign.Height = _item.Height;
        _sign.Group  = look.Group;
        _sign.Label  = look.Label;
        // Key and hash are cached before saving, so the stored sign records which requirement
        // state it was built from.
        _sign.Cache(_item.Key, _item.Hash);
        _sign.SaveMe();
        // The body is redrawn only if it moved, was resized or was not at height, not on every
        // restyle.
        if (bodyMove || fit || heightMove)
            _sign.ShowBody();
        return true;
    }

    /// <inheritdoc />
    public bool Base(BaseLook _) => false;

    /// <inheritdoc />
    public bool Room(RoomLook _) => false;
}
