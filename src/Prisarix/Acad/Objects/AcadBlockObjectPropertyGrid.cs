/*
 * Custom property editor for block objects. For an AcadBlockObject it opens a modal
 * BlockObjectPropertyWindow filled from that object and owned by the platform dialog stack. Any
 * other object is ignored, which matches what SupportObject accepts.
 */
using Prisarix.Acad.Frame;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Acad.Objects
{
    [Component]
    public sealed class AcadBlockObjectPropertyGrid : ICustomPropertyGrid
    {
        public void Show(object obj)
        {
            if (obj is not AcadBlockObject frame) 
                return;

            var win = new BlockObjectPropertyWindow();
            win.SetData(frame);
            win.ShowDialogOnOwner(CwPlatform.ResolveNotNull<Platform.FormExtension.IDialogStack>());
        }

        public bool SupportObject(object obj)
        {
            return obj is AcadBlockObject;
        }
    }
}
