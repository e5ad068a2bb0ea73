/*
 * Extends ITraceDataSetter with read-only access to a PipeSettings value.
 */
using Prisarix.CAE.Module;

namespace Prisarix.Heating.Nets.PipeSettings {
    public interface IPipeSettingPickerHt : ITraceDataSetter {
        Prisarix.Piping.Common.Pipes.PipeSettings PipeSettings { get; }
    }
}
