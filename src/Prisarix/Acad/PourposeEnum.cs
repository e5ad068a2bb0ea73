/*
 * Numbers four purposes from 1 to 4: sewer, cold, hot and heating.
 */
namespace Prisarix.Acad;
public enum PourposeEnum
{
    WS_SEWER             = 1,
    WS_COLD              = 2,
    WS_HOT               = 3,
    WS_HEATING           = 4,
}
