using System;

namespace Prisarix.Acad;

/// <summary>
/// Creator settings plus the database type used for joints.
/// </summary>
internal interface IWoDataSettings
{
    WoDataCreatorInfo WoDataSettings { get; }

    /// <summary>
    /// Returns data base type.
    /// </summary>
    Type GetJointDataType();
}
