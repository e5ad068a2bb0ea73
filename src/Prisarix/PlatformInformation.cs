/*
 * Maps a CadPlatform value to its developer company name. Every listed value returns the same
 * string. Any other value, such as an integer cast to CadPlatform, throws
 * ArgumentOutOfRangeException.
 */
using System;
using Prisarix.Utils;

namespace Prisarix
{
    public static class PlatformInformation
    {
        public static string GetDeveloperCompany(CadPlatform cadPlatform)
        {
            switch (cadPlatform)
            {
                case CadPlatform.EvviVel:
                    return "Prisarix";
                
                case CadPlatform.Unknown:
                case CadPlatform.AutoCad:
                case CadPlatform.BricsCad:
                case CadPlatform.All:
                    return "Prisarix";

                default:
                    throw new ArgumentOutOfRangeException(nameof(cadPlatform), cadPlatform, null);
            }
        }
    }
}
