/*
 * Shows the property grid for a collection of CAD objects, which is passed to IPropertyGridService
 * unchanged once it has been checked for null.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.CAE.CadContextMenu.ShowPropertyPage
{
    /// <summary>
    /// Представляет команду отображения страницы свойств.
    /// </summary>
    public sealed class ShowPropertyPageCommandAction
    {
        private readonly IPropertyGridService _propertyGridService;

        public ShowPropertyPageCommandAction(IPropertyGridService propertyGridService)
        {
            Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
            _propertyGridService = propertyGridService;
        }
        
        /// <summary>
        /// Null is rejected with an exception, while an empty collection is still passed on to the
        /// service.
        /// </summary>
        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
            _propertyGridService.ShowPropertyGrid(objects);
        }
    }
}
