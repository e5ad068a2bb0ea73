using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Studio.Tree;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Фиктивная вершина
    /// </summary>
    public interface IPipeJointsRootItem : IItemComposite
    {
        /// <summary>
        /// Метод отображения объектов
        /// </summary>
        ShowObjectsOnPlanDelegate ShowObjects { get; set; }

        /// <summary>
        /// Добавить дочерний узел
        /// </summary>
        void AddJoint(JointBranches jointBranches, IAutoOrientedObject jointObject);

        /// <summary>
        /// Сортировать дочерние узлы
        /// </summary>
        void Sort();
    }
}
