/*
 * Holds one line of the signal list, either a signal bound to a controller port or a caption line.
 * Each property tagged with the field attribute is read-only and forwards to the wrapped signal or
 * port, so the schema can expose it as a column. Instances come only from Row and Caption.
 * Numbered returns a copy carrying a sequence number and leaves the original unchanged.
 */
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Utils;
using System.Globalization;
namespace Prisarix.ASU.AddIn.Reports.SignalList;

[AsuSignalListTable(Text = AsuAddinLocalizationDictionary.СтрокаВедомостиСигналов)]
public sealed class AsuSignalListRecord
{
    /// <summary>
    /// Source of the signal-side columns; for a caption it is the empty signal with only Tag
    /// replaced by the caption text.
    /// </summary>
    private readonly SignalListSignal _signal;
    /// <summary>
    /// Source of the controller-side columns; captions use the empty port.
    /// </summary>
    private readonly SignalListPort _port;

    /// <summary>
    /// Private, so callers must go through Row or Caption, which check for null and fix IsCaption.
    /// </summary>
    private AsuSignalListRecord(string number, SignalListSignal signal, SignalListPort port, string note, bool isCaption)
    {
        Number = number;
        _signal = signal;
        _port = port;
        Note = note;
        IsCaption = isCaption;
    }

    /// <summary>
    /// Empty from both factories; only Numbered fills it.
    /// </summary>
    [AsuSignalListField(Text = AsuAddinLocalizationDictionary.НомерПоПорядку)]
    public string Number { get; }

    /// <summary>
    /// For a caption line this column holds the caption text.
    /// </summary>
    [AsuSignalListField(Text = AsuProjectEditorLocalizationDictionary.НастоящийШифр)]
    public string Tag => _signal.Tag;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.ЗаголовокСигнала)]
    public string SignalName => _signal.Text.Name;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.Устройство)]
    public string Device => _signal.Device;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.ТочкаПодключения)]
    public string Connection => _signal.Connection;

    [AsuSignalListField(Text = AsuAddinLocalizationDictionary.ТипКаналаНаПолевомУстройстве)]
    public string FieldChannelType => _signal.FieldChannelType;

    [AsuSignalListField(Text = AsuAddinLocalizationDictionary.ТипСигналаНаПолевомУстройстве)]
    public string FieldSignalType => _signal.FieldSignalType;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.СхемаПодключения)]
    public string ConnectionScheme => _signal.Text.ConnectionScheme;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.НижнийПредел)]
    public string LowerLimit => _signal.Text.Range.LowerLimit;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.ВерхнийПредел)]
    public string UpperLimit => _signal.Text.Range.UpperLimit;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.ЕдИзм)]
    public string MeasureUnit => _signal.Text.Range.MeasureUnit;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.ПрямаяХарактеристика)]
    public string StaticCharacteristic => _signal.StaticCharacteristic;

    /// <summary>
    /// Kind may be null, so this column and the next two fall back to an empty string instead of
    /// throwing.
    /// </summary>
    [AsuSignalListField(Text = ObjectLibOpsLocalizationDictionary.ТипСигнала)]
    public string SignalType => _port.Kind?.Title ?? string.Empty;

    [AsuSignalListField(Text = AsuAddinLocalizationDictionary.ТипКаналаНаКонтроллере)]
    public string ChannelType => _port.Kind?.Designation ?? string.Empty;

    [AsuSignalListField(Text = AsuAddinLocalizationDictionary.ТипСигналаНаКонтроллере)]
    public string ChannelSignalType => _port.Kind?.SignalTypeText ?? string.Empty;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.GetНомерШкафаCHARТехническогоСредства)]
    public string CabinetPosition => _port.Cabinet;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.ID_КОНТРОЛЛЕРА)]
    public string Controller => _port.Controller;

    [AsuSignalListField(Text = AsuAddinLocalizationDictionary.ПозицияКонтроллераИлиМодуля)]
    public string ControllerPosition => _port.ControllerPosition;

    [AsuSignalListField(Text = AsuDbLocalizationDictionary.ПортКонтроллера)]
    public string Port => _port.Port;

    [AsuSignalListField(Text = AsuAddinLocalizationDictionary.НомерКанала)]
    public string Channel => _port.Channel;

    [AsuSignalListField(Text = ObjectLibOpsLocalizationDictionary.ПозицияВЛогическомаАдресация)]
    public string Address => _port.Address;

    [AsuSignalListField(Text = AsuProjectEditorLocalizationDictionary.Маркировка)]
    public string Marking => _port.Marking;

    [AsuSignalListField(Text = PlatformLocalizationDictionary.Примечания)]
    public string Note { get; }

    /// <summary>
    /// Not tagged with the field attribute, so it is not a column; it lets consumers tell caption
    /// lines from signal rows.
    /// </summary>
    public bool IsCaption { get; }

    /// <summary>
    /// Also untagged, so not a column; the value may be null.
    /// </summary>
    public DeviceConnection? Signal => _signal.Source;

    /// <summary>
    /// Builds an unnumbered signal row. The signal, the port and the note must all be non-null, so
    /// callers pass an empty string when there is no note.
    /// </summary>
    public static AsuSignalListRecord Row(SignalListSignal signal, SignalListPort port, string note)
    {
        Guard.ThrowIf.Argument.IsNull(signal);
        Guard.ThrowIf.Argument.IsNull(port);
        Guard.ThrowIf.Argument.IsNull(note);
        return new AsuSignalListRecord(string.Empty, signal, port, note, false);
    }

    /// <summary>
    /// The with expression copies the empty signal and changes only Tag. The caption text therefore
    /// lands in the Tag column, and every other signal column keeps the empty signal's values.
    /// </summary>
    public static AsuSignalListRecord Caption(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        return new AsuSignalListRecord(string.Empty, SignalListSignal.None with { Tag = text }, SignalListPort.None, string.Empty, true);
    }

    /// <summary>
    /// Builds a new record instead of changing this one, and carries IsCaption over unchanged. The
    /// number is formatted with the current culture, so 12 becomes "12".
    /// </summary>
    public AsuSignalListRecord Numbered(int number)
    {
        return new AsuSignalListRecord(number.ToString(CultureInfo.CurrentCulture), _signal, _port, Note, IsCaption);
    }
}
