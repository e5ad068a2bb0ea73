/*
 * Creates cabling workplaces from symbol data: it asks the workplace service to add them and
 * returns the drawing nodes the service reports.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.SCS;
using Prisarix.Utils;


namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    public sealed class ScsWorkPlaceUgoCreator : ICustomUgoCreator
    {
        private readonly IScsWorkPlaceService _scsWorkPlaceService;

        public ScsWorkPlaceUgoCreator()
        {
            _scsWorkPlaceService = CwPlatform.ResolveNotNull<IScsWorkPlaceService>();
        }

        public List<IAcadNode> Create(WoUgoData ugoData)
        {
            return _scsWorkPlaceService.AddWorkPlaces(ugoData);
        }
    }
}
