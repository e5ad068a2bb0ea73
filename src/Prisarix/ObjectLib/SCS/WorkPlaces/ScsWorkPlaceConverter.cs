/*
 * Converts the work places of the current drawing. A new net is created and light-loaded, and then
 * for every work place in it the mounting height is copied into millimetres. Each work place also
 * gets a new cable canal child with a default localized name and is saved.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    [Component]
    public sealed class ScsWorkPlaceConverter : IScsWorkPlaceConverter
    {
        private readonly IAcadNetFactory _netFactory;

        public ScsWorkPlaceConverter(IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            _netFactory = netFactory;
        }

        public void Convert()
        {
            var net = _netFactory.NewNet();
            // The net is loaded before its work place nodes are read.
            net.LightLoad();
            Convert(net);
        }

        private void Convert(IAcadNet net)
        {
            foreach (var ugoRoomExactUse in net.GetNodes<ScsWorkPlace>())
            {
                ConvertWorkPlace(ugoRoomExactUse);
            }
        }

        private void ConvertWorkPlace(ScsWorkPlace wp)
        {
            // The height is multiplied by 1000, so 0.8 becomes 800.
            wp.MountingHeightMm = wp.MountHeight*1000;
            // The canal is created on the same paper as the work place.
            var canal = wp.Net.ObjectFactory.CreateDo<ScsCanal>(wp.AcId.paperId);
            canal.CabelCanalName = WireCommonLocalizationDictionary.WorkPlace_Default.GetLocalizedString();
            canal.TitleName = canal.CanalNameText;
            wp.AddChild(canal);
            // Saved after the child is added, so the new canal is stored with the work place.
            wp.Save();
        }
    }
}
