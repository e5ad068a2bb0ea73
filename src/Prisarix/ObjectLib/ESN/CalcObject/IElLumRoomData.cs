/*
 * Pairs a room's lighting data with its calculation mode.
 */
using Prisarix.ObjectLib.ESN.LumRoomData;

namespace Prisarix.ObjectLib.ESN.CalcObject
{
    public interface IElLumRoomData
    {
        IScsLumRoomData LumRoomData { get; set; }
        ElLumLtCalcMode CalcMode { get; set; }
    }
}
