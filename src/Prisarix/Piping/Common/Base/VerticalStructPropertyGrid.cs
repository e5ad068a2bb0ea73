/*
 * Opens the vertical structure dialog from the property grid for TbVerticalTrace,
 * TbVerticalTraceObject and TbTwinStandPipe objects. Show passes the object to
 * VerticalStructureForm together with TreeFilter. TreeFilter hides twin-stand connection points,
 * data joints, trace segments and pipe joints that hold no vertical part or consumer.
 */
using System.Linq;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Attributes;
using Prisarix.Acad.NetBuilder;
using Prisarix.Heating;
using Prisarix.Piping.Common.Forms;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.WS;

namespace Prisarix.Piping.Common.Base
{
    /// <summary>
    /// Специальный загрузчик вертикальной структуры в диалог структуры объекта.
    /// </summary>
    [CustomPropertyGrid]
    public sealed class VerticalStructPropertyGrid: ICustomPropertyGrid
    {
        /// <summary>
        /// Поддерживает ли PropertyGrid объект.
        /// </summary>
        /// <param name="obj">Проверяемый объект.</param>
        /// <returns>TRUE - поддерживает.</returns>
        public bool SupportObject(object obj)
        {
            if (obj is TbVerticalTrace)
            {
                return true;
            }

            if (obj is TbVerticalTraceObject)
            {
                return true;
            }

            if (obj is TbTwinStandPipe)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Показать диалог.
        /// </summary>
        /// <param name="obj">Редактируемый объект.</param>
        public void Show(object obj)
        {
            // An object that is not an IAcadObject is ignored and no dialog opens.
            var acadObject = obj as IAcadObject;

            if (acadObject == null)
                return;

            // The form is shown modally through the dialog stack and disposed once it closes.
            using(var frm = new VerticalStructureForm(TreeFilter))
            {
                frm.SetData(acadObject);
                frm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
            }
        }

        /// <summary>
        /// Items that are not containers are always shown; only container items are filtered.
        /// </summary>
        bool TreeFilter(IItem item)
        {
            var container = item as ItemContainer;

            if (container == null)
                return true;

            if (container.ContainerOwner is TbTwinStandPipeConnPoint)
                return false;
            if (container.ContainerOwner is IDataJoint)
                return false;
            if (container.ContainerOwner is TraceSegment)
                return false;

            // A pipe joint container stays visible only if its content has at least one vertical
            // part or bottom-fed consumer.
            var owner = container.ContainerOwner as ITbVerticalPipeJoint;
            if (owner != null && !owner.ContentList.OfType<IVerticalPart>().Any() &&
                !owner.ContentList.OfType<IVerticalStructConsumer>().Any())
                return false;

            return true;
        }
    }
}
