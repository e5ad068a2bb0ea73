using System;
using Prisarix.Acad;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Модель стыков трубопроводов</para>
    /// </summary>
    public sealed class JointModel : IJointModel
    {
        private readonly PipeJointsRootItem _pipeJointsRootItem = new();

        /// <summary>
        ///   <para>Новый экземпляр класса <see cref="JointModel" /></para>
        /// </summary>
        public JointModel(IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            Net = net;
        }

        /// <summary>
        ///   <para>Получает сетевую модель коммуникаций</para>
        /// </summary>
        public IAcadNet Net { get; }

        /// <summary>
        ///   <para>Получает корневой элемент модели</para>
        /// </summary>
        /// <returns>Корневой элемент модели</returns>
        public IPipeJointsRootItem GetRoot()
        {
            return _pipeJointsRootItem;
        }

        /// <inheritdoc />
        public IPipeJointsSystemItem GetSystemItem(string systemName)
        {
            return _pipeJointsRootItem.GetSystem(systemName);
        }

        /// <inheritdoc />
        public IItem? GetSelectedItem(string selectedItem)
        {
            try
            {
                // An empty or null path selects the root.
                if (!string.IsNullOrEmpty(selectedItem))
                {
                    var i = 0;
                    // The saved path is split on backslashes; its first part must equal the root
                    // text, and the rest is resolved from index 1.
                    var split = selectedItem.Split('\\');
                    if (split[i].Equals(_pipeJointsRootItem.Text))
                    {
                        return _pipeJointsRootItem.GetSelectedItem(split, ++i);
                    }
                }
            }
            catch
            {
                // Сохраненный путь к элементу может быть неверным, в этом случае он игнорируется
            }

            return _pipeJointsRootItem;
        }

        /// <summary>
        ///   <para>Сортировка модели стыков</para>
        /// </summary>
        public void Sort()
        {
            _pipeJointsRootItem.Sort();
        }
    }
}
