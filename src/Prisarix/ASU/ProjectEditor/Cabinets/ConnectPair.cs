using Prisarix.ASU.Core.ProjectModel.Links;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Пара концов связи, предлагаемая в меню, с подписью из меток их слотов.
/// </summary>
public sealed class ConnectPair
{
    /// <summary>
    /// Instances are made only through Of, which builds the label from both ends.
    /// </summary>
    private ConnectPair(LinkEnd from, LinkEnd to, string text)
    {
        From = from;
        To = to;
        Text = text;
    }

    public string Text { get; }

    /// <summary>Конец связи со стороны отмеченной строки.</summary>
    internal LinkEnd From { get; }

    /// <summary>Конец связи, с которым она будет связана.</summary>
    internal LinkEnd To { get; }

    internal static ConnectPair Of(DeviceNetwork network, LinkPair ends)
    {
        Guard.ThrowIf.Argument.IsNull(network);

        // The text joins the two slot labels with " — ", first end on the left and second end on
        // the right.
        return new(ends.First, ends.Second,
            LabelOf(network, ends.First) + " — " + LabelOf(network, ends.Second));
    }

    private static string LabelOf(DeviceNetwork network, LinkEnd end)
    {
        // An empty label is used when the device or the slot cannot be found, so a half can be
        // blank.
        return network.Find(end.Device)?.Slot(end.SlotId)?.Label ?? string.Empty;
    }
}
