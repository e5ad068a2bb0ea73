using Prisarix.Kit;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.Studio
{
    /// <summary>
    /// Расширение
    /// </summary>
    public class ExtensionBase : IExtension
    {
        /// <summary>
        /// Static and shared by every extension. It stays null until the first OnConnect, and each
        /// later OnConnect replaces it.
        /// </summary>
        public static IStudio Studio { get; private set; }

        #region IExtension Members

        /// <summary>
        /// Вызывыется при создании расширения
        /// </summary>
        public virtual void OnConnect(IStudio studio)
        {
            // Overrides must call base.OnConnect, or Studio is never set.
            Studio = studio;
        }

        /// <summary>
        /// Вызывыется при запуске Studio
        /// </summary>
        public virtual void OnStartUp(IStudio studio)
        {
        }

        /// <summary>
        /// Вызывыется при обновлении плагинов
        /// </summary>
        public virtual void OnAddInsUpdate(IStudio studio , IPlugIn plugIn)
        {
        }

        /// <summary>
        /// Вызывается при закрытии Studio
        /// </summary>
        public virtual void OnShutDown(IStudio studio)
        {
        }

        /// <summary>
        /// Вызывыется при выгрузке расширния
        /// </summary>
        public virtual void OnDisconnect(IStudio studio)
        {
        }

        #endregion
    }
}
