using System;
using System.Collections.Generic;

namespace Prisarix.Studio.NoteCore
{
    /// <summary>
    /// One note (callout) layout of a note pattern: it is bound to the schema table of an object type
    /// and turns an object into the lines of its note.
    /// </summary>
    public interface INotePatternItem
    {
        /// <summary> The name of the layout, unique within its object type. </summary>
        string Name { get; }

        /// <summary> The text shown for the layout in lists and trees. </summary>
        string Text { get; }

        /// <summary> The images shown next to the layout. </summary>
        IEnumerable<Enum> Images { get; }

        /// <summary> The name of the schema table (object type) the layout belongs to. </summary>
        string TypeName { get; }

        /// <summary> False when the layout has errors and must not be used for notes. </summary>
        bool IsPatternValid { get; }

        /// <summary> The lines of the note of <paramref name="obj"/>. </summary>
        IEnumerable<string> Process(object obj);

        /// <summary> True when <paramref name="noteObj"/> is of the type of the layout's schema table. </summary>
        bool IsValidForObject(object noteObj);
    }
}
