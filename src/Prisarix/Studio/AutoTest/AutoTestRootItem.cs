using System.Windows.Threading;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.AutoTest
{
    /// <summary>
    /// Корень дерева автотестов: группы тестов по классам. Хранит диспетчер потока интерфейса,
    /// в котором выполняются тесты с <see cref="CwDispatcherInvoke"/>.
    /// </summary>
    public class AutoTestRootItem : ItemComposite
    {
        public AutoTestRootItem(Dispatcher dispatcher)
        {
            Dispatcher = dispatcher;
            IsCategorized = true;
        }

        /// <summary>
        /// Диспетчер потока интерфейса
        /// </summary>
        public Dispatcher Dispatcher { get; }
    }
}
