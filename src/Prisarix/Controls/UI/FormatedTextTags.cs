/*
 * Constant markup tags for bold text. Because they are built from nameof(Bold), BoldOpen is
 * "<Bold>" and BoldClose is "</Bold>".
 */
namespace Prisarix.Controls.UI
{
    public static class FormatedTextTags
    {
        [JetBrains.Annotations.NotNull]
        public const string Bold = nameof(Bold);
        
        [JetBrains.Annotations.NotNull]
        public const string BoldOpen = "<" + Bold + ">";

        [JetBrains.Annotations.NotNull]
        public const string BoldClose = "</" + Bold + ">";
    }
}
