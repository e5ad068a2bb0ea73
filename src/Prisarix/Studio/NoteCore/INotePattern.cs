using System;
using System.Collections.Generic;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.NoteCore
{
    /// <summary>
    /// A file of note patterns, one or more patterns for each object type.
    /// </summary>
    public interface INotePattern : IItemComposite
    {
        /// <summary>
        /// The note patterns of the file.
        /// </summary>
        List<INotePatternItem> PatternItems { get; }

        /// <summary>
        /// Lines of the notes that the patterns make for <paramref name="obj"/>.
        /// </summary>
        List<string> Process(object obj);

        /// <summary>
        /// The pattern named <paramref name="patternItemName"/> for objects of <paramref name="type"/>; null when there is none.
        /// </summary>
        INotePatternItem GetPatternItem(Type type, string patternItemName);

        /// <summary>
        /// As <see cref="GetPatternItem(Type, string)"/>, reading the active pattern file from the settings file <paramref name="fileName"/>.
        /// </summary>
        INotePatternItem GetPatternItem(Type type, string patternItemName, string fileName);

        /// <summary>
        /// The pattern named <paramref name="patternItemName"/> for the type named <paramref name="typeName"/>; null when there is none.
        /// </summary>
        INotePatternItem GetPatternItem(string typeName, string patternItemName);
    }
}
