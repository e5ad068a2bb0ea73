using Prisarix.Acad.CadCommand;
using Prisarix.Common.Guard;

namespace Prisarix.OPS.AddIn.CadCommand
{
    /// <summary>
    /// Создание заказ поставщика по типу
    /// </summary>
    [CadCommand]
    public sealed class CreateEquipOrder : ICadCommand
    {
        /// <summary>
        /// Does the actual order creation; this command only forwards to it.
        /// </summary>
        private readonly IOpsCreateEquipOrder _opsCreateEquipOrder;

        /// <summary>
        /// .ctor
        /// </summary>
        public CreateEquipOrder(IOpsCreateEquipOrder opsCreateEquipOrder)
        {
            // Fails at construction if the service is missing, so Invoke never meets a null
            // service.
            Guard.ThrowIf.Argument.IsNull(opsCreateEquipOrder, nameof(opsCreateEquipOrder));
            _opsCreateEquipOrder = opsCreateEquipOrder;
        }

        /// <summary>
        /// .Net
        /// </summary>
        public string Group => "CWP_EL_TOOLBAR_CMDS";

        /// <summary>
        /// .Net
        /// </summary>
        public string Name => "OPS_CREATE_EQUIP_ORDER";

        /// <summary>
        /// .Net
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.Dialog;

        /// <summary>
        /// .Net
        /// </summary>
        public void Invoke() =>
            _opsCreateEquipOrder.CreateOrder();
    }
}
