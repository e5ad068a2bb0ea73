using System;
using System.Collections.Immutable;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Таблица свойств собственного сигнала устройства проекта: текстовые поля сигнала и функциональные
/// признаки изменяются, прочие свойства только показываются.
/// </summary>
public sealed class OwnSignalProperties : CableProperties, ISignalActionsPicker
{
    private readonly SignalRow _row;
    private readonly Action<AsuSignalText> _setText;

    /// <summary>Свойства собственного сигнала <paramref name="row"/> для записи через <paramref name="setText"/>.</summary>
    public OwnSignalProperties(SignalRow row, Action<AsuSignalText> setText)
    {
        // Checked in the constructor so a setter never invokes a null callback.
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        Guard.ThrowIf.Argument.IsNull(setText, nameof(setText));
        _row = row;
        _setText = setText;
        // Copied once here; later changes to the row's cable are not reflected.
        Cable = row.Cable;
    }

    /// <summary>Программный тег сигнала. На экране не изменяется.</summary>
    [Property(Text = AsuProjectEditorLocalizationDictionary.ПрограммныйТег, ReadOnly = true)]
    [PropertyOrder(1)]
    public string Tag => _row.Tag;

    /// <summary>Наименование сигнала.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Name)]
    [PropertyOrder(2)]
    public string Name
    {
        get => _row.Name;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // Each text setter builds a whole new text from the current one with one field
            // changed, so the other fields keep their values.
            SetText(_row.Text.With(name: value));
        }
    }

    /// <summary>Нижняя граница диапазона сигнала, текстом.</summary>
    [Property(Text = AsuDbLocalizationDictionary.LowerLimit)]
    [PropertyOrder(3)]
    public string LowerLimit
    {
        get => _row.LowerLimit;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // Limits stay strings; nothing here parses them or compares the lower limit with the
            // upper one.
            SetText(_row.Text.With(range: _row.Text.Range.With(lowerLimit: value)));
        }
    }

    /// <summary>Верхняя граница диапазона сигнала, текстом.</summary>
    [Property(Text = AsuDbLocalizationDictionary.UpperLimit)]
    [PropertyOrder(4)]
    public string UpperLimit
    {
        get => _row.UpperLimit;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            SetText(_row.Text.With(range: _row.Text.Range.With(upperLimit: value)));
        }
    }

    /// <summary>Единица измерения диапазона сигнала.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Unit)]
    [PropertyOrder(5)]
    public string MeasureUnit
    {
        get => _row.MeasureUnit;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            SetText(_row.Text.With(range: _row.Text.Range.With(measureUnit: value)));
        }
    }

    /// <summary>Функциональные признаки сигнала.</summary>
    [Property(Text = AsuProjectEditorLocalizationDictionary.ФункциональныеПризнаки, EditorType = typeof(SignalActionsEditor), TypeConverter = typeof(SignalActionsConverter))]
    [PropertyOrder(6)]
    public SignalActionChain Actions
    {
        get => _row.Actions;
        // Unlike the text fields, actions go straight to the row and bypass the setText callback.
        set => _row.Actions = value;
    }

    /// <summary>Схема подключения сигнала, текстом.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Scheme)]
    [PropertyOrder(7)]
    public string ConnectionScheme
    {
        get => _row.ConnectionScheme;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            SetText(_row.Text.With(scheme: value));
        }
    }

    /// <summary>Комплекс сигнала. На экране не изменяется.</summary>
    [Property(Text = AsuProjectEditorLocalizationDictionary.Комплекс, ReadOnly = true)]
    [PropertyOrder(8)]
    public string Node => _row.Node;

    /// <summary>Позиция устройства. На экране не изменяется.</summary>
    [Property(Text = PlatformLocalizationDictionary.Позиция, ReadOnly = true)]
    [PropertyOrder(9)]
    public string Position => _row.Position;

    /// <summary>Устройство сигнала. На экране не изменяется.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Device, ReadOnly = true)]
    [PropertyOrder(10)]
    public string Device => _row.Device;

    /// <summary>Подключение устройства. На экране не изменяется.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Расположение, ReadOnly = true)]
    [PropertyOrder(11)]
    public string Connection => _row.Connection;

    /// <summary>Тип подключения. На экране не изменяется.</summary>
    [Property(Text = ObjectLibOpsLocalizationDictionary.Type, ReadOnly = true)]
    [PropertyOrder(12)]
    public string ConnectionType => _row.ConnectionType;

    /// <summary>Контроллер сигнала. На экране не изменяется.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Controller, ReadOnly = true)]
    [PropertyOrder(13)]
    public string Controller => _row.Controller;

    /// <summary>Порт контроллера. На экране не изменяется.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Port, ReadOnly = true)]
    [PropertyOrder(14)]
    public string Port => _row.Port;

    /// <summary>Маркировка сигнала. На экране не изменяется.</summary>
    [Property(Text = AsuProjectEditorLocalizationDictionary.Маркировка, ReadOnly = true)]
    [PropertyOrder(15)]
    public string Marking => _row.Marking;

    /// <inheritdoc/>
    public ImmutableArray<SignalAction>? PickActions() => _row.PickActions();

    /// <summary>
    /// The callback runs first; if it throws, the row keeps the old text and the grid keeps showing
    /// the previous value.
    /// </summary>
    private void SetText(AsuSignalText text)
    {
        _setText(text);
        // Updating the row afterwards makes the next getter read return the written value.
        _row.Text = text;
    }
}
