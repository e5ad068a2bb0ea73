using Prisarix.ASU.AddIn.Reports.Sheets;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>The sizes a scheme is laid out with.</summary>
/// <param name="Main">The text of headings, row titles and labels.</param>
/// <param name="Signals">The text of signal captions.</param>
public readonly record struct AutomationSchemeText(SheetText Main, SheetText Signals);
