using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.ProjectEditor.Signals;

public static class SignalTransferDisplayExtensions
{
    /// <summary>Предупреждение о переносе на <paramref name="target"/> — что не подойдёт и что не поместится (<c>ConnectionNeedDisplayExtensions</c>).</summary>
    public static string Warning(this SignalTransfer transfer, string target)
    {
        Guard.ThrowIf.Argument.IsNull(transfer);
        Guard.ThrowIf.Argument.IsNull(target);
        // The unfit and the overflowing connections are summarised separately, so the warning can
        // report both kinds of problem for the same target.
        return FillText.DropWarning(target, ConnectionNeedDisplayExtensions.Summary(ConnectionNeed.Of(transfer.Unfit)), ConnectionNeedDisplayExtensions.Summary(ConnectionNeed.Of(transfer.Overflow)));
    }
}
