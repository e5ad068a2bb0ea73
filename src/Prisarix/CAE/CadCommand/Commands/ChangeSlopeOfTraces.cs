/*
 * Changes the slope of traces in two steps: a context builder gathers what the change needs, and
 * only when it reports success is the resulting context passed to the slope updater.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.Module.ChangeSlopeOfTraces;

namespace Prisarix.CAE.CadCommand.Commands;

[CadCommand]
internal class ChangeSlopeOfTraces : ICadCommand
{
  private readonly ISlopeTraceUpdater _slopeTraceUpdater;
  private readonly ISlopeTraceUpdateContextBuilder _slopeTraceUpdateContextBuilder;

  public ChangeSlopeOfTraces(
    ISlopeTraceUpdater slopeTraceUpdater, 
    ISlopeTraceUpdateContextBuilder slopeTraceUpdateContextBuilder) {
    Guard.ThrowIf.Argument.IsNull(slopeTraceUpdater, nameof(slopeTraceUpdater));

    Guard.ThrowIf.Argument.IsNull(slopeTraceUpdateContextBuilder, nameof(slopeTraceUpdateContextBuilder));

    _slopeTraceUpdater = slopeTraceUpdater;
    _slopeTraceUpdateContextBuilder = slopeTraceUpdateContextBuilder;
  }

  #region ACAD: команды AutoCAD 

  public string Group => "CWP_TOOLBAR_CMDS";

  public string Name => "CW_CHANGE_SLOPE_OF_TRACES";

  public CadCommandTypeEnum Type => CadCommandTypeEnum.CadProject | CadCommandTypeEnum.CadModule;

  public void Invoke() {
    // A false result ends the command, so the updater never receives an unset context.
    if(!_slopeTraceUpdateContextBuilder.TryGetChangeSlopeContext(out var slopeContext)) {
      return;
    }

    _slopeTraceUpdater.ChangeSlopeOfTraces(slopeContext);
  }

  #endregion
}
