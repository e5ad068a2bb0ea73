/*
 * Lists the two states a CAD task status can hold: success or failure.
 */
using System.Windows.Threading;

namespace Prisarix.CAE.Evos.CadTaskClassic;

internal enum CadTaskStatus
{
    Success,
    Failed
}
