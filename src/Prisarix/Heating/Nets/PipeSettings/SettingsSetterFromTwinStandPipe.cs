/*
 * Copies system and database ids from a twin stand pipe into the settings threads crosswise.
 * Thread 0 takes stand pipe 1, and thread 1 takes stand pipe 0 only when two trace tubes are set.
 * Both lists are indexed without checks, so two stand pipes and enough threads are required.
 */
using Prisarix.Piping.Common.Pipes;
using System;

namespace Prisarix.Heating.Nets.PipeSettings
{
    public class SettingsSetterFromTwinStandPipe : IPipeSettingsSetter
    {
        public Type FromObjType
        {
            get { return typeof(TbTwinStandPipe); }
        }

        public void SetDataToSettings(Piping.Common.Pipes.PipeSettings settings, object fromObj)
        {
            if (!(fromObj is TbTwinStandPipe standPipe))
                return;

            settings.ThreadsProperties[0].Update(standPipe.StandPipes[1].SystemId, standPipe.StandPipes[1].DbId, 0, 0.0);

            if (settings.TraceTubeCount == TbTraceTubeCount.Two)
            {
                settings.ThreadsProperties[1].Update(standPipe.StandPipes[0].SystemId, standPipe.StandPipes[0].DbId, 0, 0.0);
            }

        }
    }
}
