using System;

namespace Prisarix.ASU.Core.ProjectModel.Settings;

/// <summary>
/// The settings of the project the model reads: the reserves added to lengths.
/// </summary>
public interface IProjectSettings
{
    /// <summary>The reserve of the address lines, in percent.</summary>
    double AddressReserve { get; }

    /// <summary>The reserve of the cables, in percent.</summary>
    double CableReserve { get; }

    /// <summary>Raised when a setting changes.</summary>
    event EventHandler Changed;
}
