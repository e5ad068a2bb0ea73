using System;
using JetBrains.Annotations;
using Prisarix.Acad;

namespace Prisarix.SCS;

/// <summary>
/// Interface IScsTraceCutNote
/// </summary>
public interface IScsTraceCutNote: IAcadComplex
{
    /// <summary>
    /// Gets the Label
    /// </summary>
    string Label { get; }

    /// <summary>
    /// Gets or sets the Number
    /// </summary>
    int Number { get; set; }

    /// <summary>
    /// Gets or sets the Number
    /// </summary>
    [UsedImplicitly]
    int NumberPrp { get; set; }

    /// <summary>
    /// Gets the ReverseDirection
    /// </summary>
    bool ReverseDirection { get; set; }

    /// <summary>
    /// Gets or sets the ReverseDirection
    /// </summary>
    [UsedImplicitly]
    bool ReverseDirectionPrp { get; set; }

    /// <summary>
    /// Gets the Scale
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
    /// Occurs on <see cref="PropertyGridImageChanged"/>
    /// </summary>
    event EventHandler PropertyGridImageChanged;

    /// <summary>
    /// Refreshes <see cref="IScsTraceCutNote"/>
    /// </summary>
    void Refresh();

    /// <summary>
    /// This pairs with EndEdit to bracket a group of property changes.
    /// </summary>
    void BeginEdit();
    /// <summary>
    /// This takes the concrete ScsTraceCutNote, not the interface, so only that class can be
    /// compared here.
    /// </summary>
    int CompareTo(ScsTraceCutNote other);
    void EndEdit();
    void RegenTextGraphics();
    /// <summary>
    /// This variant regenerates the text graphics without the save step that RegenTextGraphics
    /// performs.
    /// </summary>
    void RegenTextGraphicsNotSave();
}
