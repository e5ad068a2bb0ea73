/*
 * An object type selector that returns the room data's LightingDbIdType, read on each SelectType
 * call.
 */
using System;
using Prisarix.Data.UI;

namespace Prisarix.ObjectLib.ESN.LumRoomData;

public class ScsRoomDataLightingDbIdSelector : IObjectTypeSelector
{
    private readonly ScsLumRoomData _roomData;

    public ScsRoomDataLightingDbIdSelector(ScsLumRoomData roomData)
    {
        _roomData = roomData;
    }

    public Type SelectType()
    {
        return _roomData.LightingDbIdType;
    }
}
