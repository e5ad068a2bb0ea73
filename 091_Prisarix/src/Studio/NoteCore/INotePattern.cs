using System;

namespace Prisarix.Studio.NoteCore
{
    /// <summary>
    /// A note pattern file: the note layouts of every object type.
    /// </summary>
    public interface INotePattern
    {
        /// <summary> The layout named <paramref name="patternItemName"/> of the type <paramref name="type"/>, or null. </summary>
        INotePatternItem GetPatternItem(Type type, string patternItemName);

        /// <summary> As <see cref="GetPatternItem(Type, string)"/>, looking also in the patterns of the settings file <paramref name="fileName"/>. </summary>
        INotePatternItem GetPatternItem(Type type, string patternItemName, string fileName);

        /// <summary> The layout named <paramref name="patternItemName"/> of the schema table <paramref name="typeName"/>, or null. </summary>
        INotePatternItem GetPatternItem(string typeName, string patternItemName);
    }
}
