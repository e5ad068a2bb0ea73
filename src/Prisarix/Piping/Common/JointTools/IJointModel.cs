/*
 * Joint model built over one network: it exposes the root tree node, a system node found by name,
 * and an item selected by a string.
 */
using Prisarix.Acad;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Studio.Tree;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    /// Модель соединений трубопроводов
    /// </summary>
    public interface IJointModel
    {
        IAcadNet Net { get; }

        IPipeJointsRootItem GetRoot();

        IPipeJointsSystemItem GetSystemItem(string systemName);

        IItem GetSelectedItem(string selectedItem);
    }
}
