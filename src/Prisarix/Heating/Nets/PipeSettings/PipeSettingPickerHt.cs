/*
 * Extends the common pipe settings picker with two heating-specific settings setters. It also
 * exposes the inherited PipeSettings through the explicit IPipeSettingPickerHt implementation.
 */
using Prisarix.CAE.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.PipeSettings;

[Component]
public sealed class PipeSettingPickerHt : PipeSettingsPickerCommon, IPipeSettingPickerHt, ITraceDataSetter
{
    public PipeSettingPickerHt(IPipeSettingsFactory pipeSettingsFactory) : base(pipeSettingsFactory)
    {
        // Both setters are appended to SettingsSetters after the base constructor has run, the
        // heating-device setter first.
        SettingsSetters.Add(new SettingsSetterFromHeatingDevice());
        SettingsSetters.Add(new SettingsSetterFromTwinStandPipe());
    }

    Prisarix.Piping.Common.Pipes.PipeSettings IPipeSettingPickerHt.PipeSettings => PipeSettings;
}
