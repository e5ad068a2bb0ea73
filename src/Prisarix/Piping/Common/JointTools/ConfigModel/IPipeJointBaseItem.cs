using System.Collections.Generic;
using Prisarix.Acad.Objects;
using Prisarix.Studio.Tree;
using Prisarix.PipingDB.Fittings.Joints;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Вершина представляющая соединение
    /// </summary>
    public interface IPipeJointBaseItem : IItemComposite
    {
        /// <summary>
        /// Default name of the database joint.
        /// </summary>
        string DbJointDefaultName { get; } 
        
        /// <summary>
        /// Данные в базе для соединения
        /// </summary>
        DbTubeBaseJoint DbJoint { get; }

        /// <summary>
        /// Ветви соединения
        /// </summary>
        JointBranches Branches { get; }

        /// <summary>
        /// Категория соединения
        /// </summary>
        string GetItemCategory();

        /// <summary>
        /// Добавить дочерний узел
        /// </summary>
        bool TryAdd(JointBranches jointBranches, IAutoOrientedObject jointObject);

        /// <summary>
        /// Фитинги использующие соединение 
        /// </summary>
        IReadOnlyList<JointInsertionMatrix> JointOwners { get; }

        /// <summary>
        /// Whether orientation is automatic.
        /// </summary>
        bool IsAutoOriented { get; set; }

        /// <summary>
        /// Applies the gap for the branch at this position in the joint.
        /// </summary>
        void SetGapToBranch(IPipeBranch branch, int index);
    }

    
}
