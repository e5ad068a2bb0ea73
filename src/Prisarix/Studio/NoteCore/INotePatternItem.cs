using System.Collections.Generic;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.NoteCore
{
    /// <summary>
    /// One note pattern of a pattern file: for objects of its schema table it makes the lines of
    /// the note.
    /// </summary>
    public interface INotePatternItem : IItemComposite, INoteItem
    {
        /// <summary>
        /// Name of the object type the pattern is made for.
        /// </summary>
        string TypeName { get; set; }

        /// <summary>
        /// Kind of area the pattern makes notes for.
        /// </summary>
        string PatternType { get; set; }

        /// <summary>
        /// Whether the pattern and all its parts are valid for its schema.
        /// </summary>
        bool IsPatternValid { get; set; }

        /// <summary>
        /// Lines of the note for <paramref name="obj"/>.
        /// </summary>
        IEnumerable<string> Process(object obj);

        /// <summary>
        /// Whether <paramref name="noteObj"/> is of the type of the pattern's schema table.
        /// </summary>
        bool IsValidForObject(object noteObj);
    }
}
