using System.Collections.Immutable;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>Тела <see cref="PlaceBody"/> адресуемых устройств и укладок шкафов.</summary>
internal static class PlaceBodies
{
    /// <summary>Тело адресуемого устройства — графит вида строки, если он есть; иначе габаритная коробка
    /// по размеру строки или <see cref="ArrangementRules.DefaultDeviceSize"/>.</summary>
    public static PlaceBody Device(IDbObject? record)
    {
        // A record that is null or not a graphic provider skips the graphic and falls through to
        // the size box.
        IDbGraphicProvider? provider = record as IDbGraphicProvider;
        if (provider is not null &&
            PartGraphic.Of(provider) is { } view)
        {
            return new GraphicBody(provider.GetViewBlockName(), view, BodyAnchor.Middle);
        }

        // Графита нет — коробка устройства по размеру строки или по умолчанию (ArrangementRules.DefaultDeviceSize).
        PartSize size = PartSize.Of(provider) ?? ArrangementRules.DefaultDeviceSize;
        // Width, depth and height are passed in that order; the box takes no anchor.
        return new BoxBody(size.Width, size.Depth, size.Height, BodyAnchor.Middle);
    }

    /// <summary>Тело укладки шкафа: контур сцены щита, развернутый полуокружностью
    /// (<see cref="BodyAnchor.CabinetHalfRound"/>), с частями — корпусами размещенных в шкафу устройств.</summary>
    public static PlaceBody Cabinet(CabinetArrangement arrangement)
    {
        Guard.ThrowIf.Argument.IsNull(arrangement);

        // Один срез сцены задает контур и корпуса устройств шкафа одновременно.
        ShutScene shut = ArrangementScene.Shut(arrangement);

        // Части тела — корпуса устройств, у которых есть строка размещения в шкафу.
        var pieces = ImmutableArray.CreateBuilder<BodyPiece>();
        foreach (SceneDevice device in shut.Devices)
        {
            // The cast assumes every scene device is an arranged part; devices with no cabinet
            // placement row still draw in the outline but get no piece.
            if (((ArrangedPart)device.Device).Row is DbAsuCabinetPlacement row)
            {
                pieces.Add(new BodyPiece(
                    device.Entities,
                    new CabinetDevicePiece(device.Device.Position, device.Device.Device, row.DbId)));
            }
        }

        // The outline is turned half round, and the anchor passed with it matches that turn so
        // pieces and outline line up.
        GraphicView view = new(ArrangementScene.TurnedHalfRound(shut.Entities));
        // The block name carries the cabinet id, so each cabinet gets its own name even when
        // arrangements look alike.
        return new GraphicBody($"AsuCabinet-{arrangement.Cabinet.DbId}", view, BodyAnchor.CabinetHalfRound)
        {
            Pieces = pieces.ToImmutable()
        };
    }
}
