/*
 * One row of the embedded parts list, holding a field device position, the type of its embedded
 * part and a quantity. Each property carries a localized field attribute, and the class attribute
 * marks the type as a table for the report schema.
 */
using Prisarix.Common.Guard;
using Prisarix.Platform;
using Prisarix.ASU.AddIn.Localization;

namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

[AsuEmbeddedPartsTable(Text = AsuAddinLocalizationDictionary.СтрокаВедомостиЗакладныхКонструкций)]
public sealed class AsuEmbeddedPartsRecord
{
    private const string OneDevice = "1";

    public AsuEmbeddedPartsRecord(string position, string partType)
    {
        Guard.ThrowIf.Argument.IsNull(position, nameof(position));
        Guard.ThrowIf.Argument.IsNull(partType, nameof(partType));
        Position = position;
        PartType = partType;
        // Each record stands for exactly one device, so the quantity is always the text "1" and
        // rows are never merged here.
        Quantity = OneDevice;
    }
    [AsuEmbeddedPartsField(Text = AsuAddinLocalizationDictionary.ПозицииПолевыхУстройств)]
    public string Position { get; }

    [AsuEmbeddedPartsField(Text = AsuAddinLocalizationDictionary.ТипЗакладнаяКонструкция)]
    public string PartType { get; }

    [AsuEmbeddedPartsField(Text = PlatformLocalizationDictionary.Количество)]
    public string Quantity { get; }
}
