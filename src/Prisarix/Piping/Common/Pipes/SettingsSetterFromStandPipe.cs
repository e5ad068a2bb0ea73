using System;

namespace Prisarix.Piping.Common.Pipes;

/// <summary>
/// Fills the pipe settings from a riser picked on the drawing: the first thread takes the riser's
/// water system and catalogue pipe, without insulation.
/// </summary>
public sealed class SettingsSetterFromStandPipe : IPipeSettingsSetter
{
    public Type FromObjType => typeof(TbStandPipe);

    public void SetDataToSettings(PipeSettings settings, object fromObj)
    {
        if (fromObj is not TbStandPipe standPipe || settings.ThreadsProperties.Count == 0)
            return;

        settings.ThreadsProperties[0].Update(standPipe.SystemId, standPipe.DbId);
    }
}
