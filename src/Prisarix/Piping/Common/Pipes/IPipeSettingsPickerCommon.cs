using System.Collections.Generic;
using Prisarix.CAE.Module;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Copies the current pipe settings onto newly drawn runs and takes them from objects picked
    /// on the plan.
    /// </summary>
    public interface IPipeSettingsPickerCommon : ITraceDataSetter
    {
        /// <summary>
        /// The pipe settings of the current project.
        /// </summary>
        PipeSettings PipeSettings { get; }

        /// <summary>
        /// Setters searched in order when settings are taken from a picked object.
        /// </summary>
        List<IPipeSettingsSetter> SettingsSetters { get; }
    }
}
