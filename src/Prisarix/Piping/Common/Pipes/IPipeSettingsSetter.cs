/*
 * Declares a setter that copies data from an object of FromObjType into PipeSettings.
 */
using Prisarix.CAE.Module.TraceRouter;
using System;

namespace Prisarix.Piping.Common.Pipes
{
    public interface IPipeSettingsSetter
    {
        Type FromObjType { get; }

        void SetDataToSettings(PipeSettings settings, object fromObj);
    }
}
