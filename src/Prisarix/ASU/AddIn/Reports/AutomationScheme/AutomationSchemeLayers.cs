/*
 * Registers the layers for automation scheme communication lines and assigns nodes to layers.
 * Channels holds the four channel names from Input and Output, each combined with All and Single.
 * Install adds one layer per channel under the key prefix plus the channel name. PutPart moves a
 * node to such a layer only when its kind is one of these names. PutSymbol uses the layer named
 * after the symbol's type when that type id is known. All other nodes are left on their current
 * layer.
 */
using System;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.OPS.Db.Enums;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Сервис слоёв объектов схемы автоматизации
/// </summary>
[Component]
public sealed class AutomationSchemeLayers : IAutomationSchemeLayers, ISchemeLayers
{
    /// <summary>
    /// Префикс имён ключей слоёв
    /// </summary>
    private const string KeyPrefix = "AutomationScheme";

    /// <summary>
    /// Названия каналов, выводимых на схему
    /// </summary>
    private static readonly ImmutableArray<string> Channels =
        ImmutableArray.ToImmutableArray(
            from тип in new[] { IoChannelType.Input, IoChannelType.Output }
            from каталог in new[] { OpsTrainPurpose.All, OpsTrainPurpose.Single }
            select тип.ChannelName(каталог)
        );

    private readonly ILayerSettings _settings;
    private readonly Acad.Objects.DefaultDataSetter.IObjectDefaultLayerSetter _setter;
    private readonly Acad.IUgoTypes _types;

    /// <summary>
    /// Сервис слоёв объектов схемы автоматизации
    /// </summary>
    /// <param name="settings">Сервис установки слоёв</param>
    /// <param name="setter">Настройка объектов слоев по умолчанию</param>
    /// <param name="types">Условные графические обозначения</param>
    public AutomationSchemeLayers(
        ILayerSettings settings,
        Acad.Objects.DefaultDataSetter.IObjectDefaultLayerSetter setter,
        Acad.IUgoTypes types
    )
    {
        Guard.ThrowIf.Argument.IsNull(settings);
        Guard.ThrowIf.Argument.IsNull(setter);
        Guard.ThrowIf.Argument.IsNull(types);

        _settings = settings;
        _setter = setter;
        _types = types;
    }

    /// <summary>
    /// Устанавливает описание слоёв
    /// </summary>
    public void Install()
    {
        // One layer is added per channel name, so Channels fixes the count at four. Each layer
        // gets a localized name and description built from the channel name, with CwColor.None.
        foreach (var канал in Channels)
        {
            _settings.AddLayer(
                KeyPrefix + канал,
                String.Format(AsuAddinLocalizationDictionary.ЛинииСвязи_0_СхемыАвтоматизации.GetLocalizedString(), канал),
                String.Format(AsuAddinLocalizationDictionary.АСУ_ФСА_0_.GetLocalizedString(), канал),
                CwColor.None,
                true
            );
        }
    }

    public void PutPart(Acad.IAcadNode node, string kind)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(kind);

        // The match is exact string equality against the channel names. Any other kind is ignored
        // silently, and no layer is set.
        if (Channels.Contains(kind))
        {
            _setter.SetDefaultLayer(node, KeyPrefix + kind);
        }
    }

    public void PutSymbol(Acad.IAcadNode node, int? signType)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        // A null signType or an id that _types does not know leaves the node unchanged. Otherwise
        // the layer name is the type's Name.
        if (signType is { } id && _types.ContainsTypeId(id))
        {
            _setter.SetDefaultLayer(node, _types.GetTypeById(id).Name);
        }
    }
}
