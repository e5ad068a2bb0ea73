/*
 * Handles two context-menu actions on objects given by GlobalId: showing the property grid and
 * applying a note layer. Each call gets a fresh IAcadNet from the factory. The services then
 * receive either that net or the objects opened from it. The factory and both services are checked
 * for null once, in the constructor.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE.Module;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.CAE.CadContextMenu
{
    /// <summary>
    /// Обработчик событий в контекстном меню для составных объектов по вызову диалога "Свойства" и устновке слоя выноски
    /// </summary>
    [Component]
    public sealed class ShowPropertyAndSetNoteLayerHandler : IShowPropertyAndSetNoteLayerHandler
    {
        private readonly IPropertyGridService _propertyGridService;
        private readonly INoteLayerService _noteLayerService;
        private readonly IAcadNetFactory _netFactory;

        public ShowPropertyAndSetNoteLayerHandler(IPropertyGridService propertyGridService, INoteLayerService noteLayerService, IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
            Guard.ThrowIf.Argument.IsNull(noteLayerService, nameof(noteLayerService));
            _propertyGridService = propertyGridService;
            _noteLayerService = noteLayerService;
            _netFactory = netFactory;
        }
        
        public void ShowProperties(GlobalId[] objIds)
        {
            IAcadNet net = _netFactory.NewNet();
            // Each id is opened in the same net, in array order, and the resulting list goes to
            // the property grid as it is.
            var objects = objIds.Select(id => net.OpenObject(id)).ToList();
            _propertyGridService.ShowPropertyGrid(objects);
        }

        public void SetNoteLayer(GlobalId[] objIds)
        {
            // With no ids nothing happens. Otherwise only the first id is used, and the default
            // layer rule is set before the note layer itself.
            if (objIds.IsEmpty())
            {
                return;
            }
            IAcadNet net = _netFactory.NewNet();
            _noteLayerService.SetDefaultLayerRule(net, objIds.First());
            _noteLayerService.SetNoteLayer(net, objIds.First());
        }
    }
}
