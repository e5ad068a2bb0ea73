namespace Prisarix.SCS
{
    using System.Collections.Generic;

    /// <summary>
    /// Автозаполнитель портов в ЛС
    /// </summary>
    public interface IScsLanPortAttacher
    {
        /// <summary>
        /// Заполнить
        /// </summary>
        /// <param name="shellList"></param>
        /// <param name="wpList"></param>
        void AttachPorts(List<ScsShellDistr> shellList, List<ScsWorkPlace> wpList);
    }
}
