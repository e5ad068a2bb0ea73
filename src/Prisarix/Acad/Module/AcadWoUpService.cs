/*
 * Exposes the UGO view picker of the underlying component, passing SelectUgoView straight through
 * and returning its string.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.Acad.Module
{
    /// <summary>
    /// Сервис по работе с "Виды УГО" компонента "Мир Объектов" NCAD.
    /// </summary>
    [Component]
    public sealed class AcadWoUpService : IAcadWoUpService
    {
        private readonly IUgoBaseComponent _ugoBaseComponent;
        
        public AcadWoUpService(IUgoBaseComponent ugoBaseComponent)
        {
            Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));

            _ugoBaseComponent = ugoBaseComponent;
        }
        
        /// <summary>
        /// No handling is added; whatever the component returns or throws reaches the caller.
        /// </summary>
        public string SelectUgoView()
        {
            return _ugoBaseComponent.SelectUgoView();
        }
    }
}
