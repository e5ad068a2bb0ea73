using Prisarix.Acad.Objects;
using Prisarix.Studio.Tree;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Категория трубопроводов 
    /// </summary>
    public interface IPipeJointCategoryItem : IItemComposite
    {
        /// <summary>
        /// Добавить дочерний узел
        /// </summary>
        void AddJoint(JointBranches jointBranches, IAutoOrientedObject jointObject);
    }

    
}
