using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Cabinets
{
    /// <summary>Значки редактора шкафов.</summary>
    public enum CabinetImages
    {
        /// <summary>Чёрный ящик.</summary>
        BlackBox,

        /// <summary>Шкаф.</summary>
        Cabinet,

        /// <summary>Только для чтения.</summary>
        ReadOnly,

        /// <summary>Новый шкаф.</summary>
        AddCabinet,

        /// <summary>Новый контроллер в расстановку.</summary>
        AddController,

        /// <summary>Новый монтажный модуль в расстановку.</summary>
        AddModule,

        /// <summary>Новый блок питания в расстановку.</summary>
        AddPowerSupply,

        /// <summary>Соединить.</summary>
        Connect,

        /// <summary>Разъединить.</summary>
        Disconnect,
    }
}
