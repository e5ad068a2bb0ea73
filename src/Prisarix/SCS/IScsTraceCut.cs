using JetBrains.Annotations;
using Prisarix.Acad;

namespace Prisarix.SCS;

/// <summary>
/// Interface IScsTraceCut
/// </summary>
public interface IScsTraceCut: IAcadComplex
{
    /// <summary>
    /// Gets the Value of AutoUpdate
    /// </summary>
    bool AutoUpdate { get; set; }

    /// <summary>
    /// Gets the Value of CutOptions
    /// </summary>
    ScsTraceCutOptions CutOptions { get; set; }

    /// <summary>
    ///  Gets the Value of DrawPlainNotes
    /// </summary>
    bool DrawPlainNotes { get; set; }

    /// <summary>
    /// Gets the Value of Label
    /// </summary>
    string Label { get; }

    /// <summary>
    /// Gets or sets the number
    /// </summary>
    int Number { get; set; }

    /// <summary>
    /// Gets or sets the number
    /// </summary>
    [UsedImplicitly]
    int NumberPrp { get; set; }

    /// <summary>
    /// Gets the reverse direction
    /// </summary>
    bool ReverseDirection { get; set; }

    /// <summary>
    /// Gets the scale
    /// </summary>
    double Scale { get; set; }

    /// <summary>
    /// Gets the Trace
    /// </summary>
    ScsTrace Trace { get; }

    /// <summary>
    /// Gets the TraceName
    /// </summary>
    string TraceName { get; }

    /// <summary>
    /// Gets the TraceRef
    /// </summary>
    AcadObjectRef TraceRef { get; set; }

    /// <summary>
    /// Refreshes TraceCut
    /// </summary>
    void Refresh();

    /// <summary>
    /// Calls should be paired: BeginEdit before changing properties and EndEdit after the changes.
    /// </summary>
    void BeginEdit();
    void EndEdit();
}
