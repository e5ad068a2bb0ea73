/*
 * Passes labels to the text writer, part and symbol layers to the layer service, and frames to the
 * frame service. Each method checks its arguments for null and hands them on unchanged, and the
 * frame result is returned as it comes.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Надписи, слои и рамки листа схемы.</summary>
[Component]
public sealed class SchemeTemplate : ISchemeTemplate
{
    private readonly ISchemeTexts _texts;
    private readonly ISchemeLayers _layers;
    private readonly ISchemeFrames _frames;

    /// <summary>Создаёт шаблон листа.</summary>
    /// <param name="texts">Надписи метафайла.</param>
    /// <param name="layers">Слои обозначений схемы.</param>
    /// <param name="frames">Рамки листов.</param>
    public SchemeTemplate(ISchemeTexts texts, ISchemeLayers layers, ISchemeFrames frames)
    {
        Guard.ThrowIf.Argument.IsNull(texts);
        Guard.ThrowIf.Argument.IsNull(layers);
        Guard.ThrowIf.Argument.IsNull(frames);
        _texts = texts;
        _layers = layers;
        _frames = frames;
    }

    /// <inheritdoc />
    public void Write(AcadComplex node, SchemeLabel label, Point3d origin)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        // The origin is passed on so the writer can place the text relative to the node.
        _texts.Write(node, label, origin);
    }

    /// <inheritdoc />
    public void PutPart(IAcadNode node, string kind)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(kind);
        _layers.PutPart(node, kind);
    }

    /// <inheritdoc />
    public void PutSymbol(IAcadNode node, int? signType)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        // A null sign type is let through to the layer service.
        _layers.PutSymbol(node, signType);
    }

    /// <inheritdoc />
    public AcadBlockObject? PutFrame(
        IAcadNet net,
        Point3d corner,
        SheetStamp stamp,
        AcadBlockObject? replaced)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(stamp);
        // The frame may come back null, which the caller reads as no new frame at this sheet.
        return _frames.Put(net, corner, stamp, replaced);
    }
}
