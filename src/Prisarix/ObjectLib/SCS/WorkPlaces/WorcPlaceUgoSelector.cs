/*
 * Symbol selector for the workplace property editor. Select hands the choice to the settings
 * object, which opens the symbol base or keeps the current symbol.
 */
using Prisarix.Kit.Editors;


namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    public class WorcPlaceUgoSelector : ISelectObjectEditorSelector
    {
        private readonly ScsWorkPlaceSettings _scsWorkPlace;

        public WorcPlaceUgoSelector(ScsWorkPlaceSettings scsWorkPlace)
        {
            _scsWorkPlace = scsWorkPlace;
        }

        public object Select() => _scsWorkPlace.SelectWorkPlaceUgo();
    }
}
