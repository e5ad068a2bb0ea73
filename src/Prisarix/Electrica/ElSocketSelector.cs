/*
 * Supplies the editor's value: the socket's newly selected tech equipment properties, or its
 * current ones when selection returns null.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.Electrica
{
    public class ElSocketSelector : ISelectObjectEditorSelector
    {
        private readonly ElSocket _elSocket;

        public ElSocketSelector(ElSocket elSocket)
        {
            Guard.ThrowIf.Argument.IsNull(elSocket,nameof(elSocket));
            _elSocket = elSocket;
        }
        public object Select()
        {
            return _elSocket.SelectTechEquipPrp() ?? _elSocket.TechEquipPrp;
        }
    }
}
