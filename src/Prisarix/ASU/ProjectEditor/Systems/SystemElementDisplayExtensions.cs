using Guard;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>The derived title of stored system elements.</summary>
internal static class SystemElementDisplayExtensions
    {
    /// <summary>The code followed by the designation, as the browser lists the element.</summary>
    /// <param name="element">The element, never <see langword="null"/>.</param>
    /// <returns>The title, never <see langword="null"/>.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="element"/> is
    /// <see langword="null"/>.</exception>
    public static string DisplayTitle(this DbAsuSystemElement element)
        {
        ThrowIf.Argument.IsNull(element);

        // A null code or title is added as empty text, so a code "A1" and title "Pump" give "A1
        // Pump", and with an empty code the title starts with a space.
        return element.Code + " " + element.Title;
        }
    }
