/*
 * Pairs the device found during marking with the mark text chosen for it.
 */
using Prisarix.Acad;

namespace Prisarix.OPS.Static;

public readonly record struct DeviceMarkInfo(IAcadObject Device, string MarkDevice);
