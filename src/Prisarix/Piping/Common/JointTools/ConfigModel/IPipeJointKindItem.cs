using Prisarix.Studio.Tree;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Вид трубопроводов (3д)
    /// </summary>
    public interface IPipeJointKindItem : IItemComposite
    {
        /// <summary>
        /// Вернуть подкатегорию
        /// </summary>
        IPipeJointCategoryItem GetCategoryItem(string categoryName);
    }

    
}
