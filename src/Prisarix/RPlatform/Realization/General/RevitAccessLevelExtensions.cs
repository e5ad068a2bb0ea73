using System;
using Autodesk.Revit.DB.ExtensibleStorage;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// Converts the platform's storage access level to the host's.
    /// </summary>
    internal static class RevitAccessLevelExtensions
    {
        public static AccessLevel GetRevitAccessLevel(this RevitAccessLevel accessLevel)
        {
            switch (accessLevel)
            {
                case RevitAccessLevel.Public:
                    return AccessLevel.Public;
                case RevitAccessLevel.Vendor:
                    return AccessLevel.Vendor;
                case RevitAccessLevel.Application:
                    return AccessLevel.Application;
                default:
                    throw new ArgumentOutOfRangeException(nameof(accessLevel), accessLevel, null);
            }
        }
    }
}
