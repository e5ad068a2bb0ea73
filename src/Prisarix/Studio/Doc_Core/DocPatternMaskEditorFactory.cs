/*
 * Builds a new PatternMaskEditorForm on every CreateEditor call and returns it through the
 * IDocPatternMaskEditor interface.
 */
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.Doc_Core
{
    [Component]
    public sealed class DocPatternMaskEditorFactory : IDocPatternMaskEditorFactory
    {
        public IDocPatternMaskEditor CreateEditor()
        {
            return new PatternMaskEditorForm();
        }
    }
}
