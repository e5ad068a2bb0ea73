using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.Studio.Tree;

namespace Prisarix.SCS.Selection
{
    /// <summary>
    /// Обертка кабельного лотка для вывода в окне выбора.
    /// </summary>
    internal sealed class CanalWrapper : ItemComposite
    {
        #region Constructors

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="CanalWrapper" />.
        /// </summary>
        public CanalWrapper(DbCanalMountSystem mountSystem)
        {
            // Categorized so the tree groups the tray under its Category.
            IsCategorized = true;
            MountSystem = mountSystem;
        }
        #endregion Constructors

        /// <summary>
        /// Every displayed member reads through to this object, so a null mount system makes them
        /// throw.
        /// </summary>
        public DbCanalMountSystem MountSystem { get; }

        /// <summary>
        /// Возвращает имя.
        /// </summary>
        public override string Name => MountSystem.DbName;

        /// <summary>
        /// Возвращает строковое значение категории.
        /// </summary>
        public override string Category => MountSystem.Category;

        /// <summary>
        /// Возвращает ключи образов.
        /// </summary>
        public override IEnumerable<System.Enum> Images => MountSystem.Images;

        #region IItem Members

        /// <inheritdoc />
        public override string Text => MountSystem.Text;
        #endregion Methods
    }
}
