using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    /// <summary>
    /// Element types of the UGO symbols (WoUgoData.UgoElemTypeId) the work place settings look
    /// for; each is the code of the SCS device kind.
    /// </summary>
    public enum ObjectTypeEnum
    {
        /// <summary>
        /// Рабочее место
        /// </summary>
        ScsWorkPlace = ScsDevices.WorkPlace,
    }
}
