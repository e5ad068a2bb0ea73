using System;
using Prisarix.Acad.Localization;
using Prisarix.Acad.NetBuilder;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad
{
    /// <summary>
    /// A linkup of a vertical structure: the place at a height where the vertical trace meets a
    /// horizontal trace, turns (an angle) or ends (a cork).
    /// </summary>
    [UgoType(151, Version = Version)]
    public class VerticalStructLinkup : VsDataObject, IVerticalStructLinkup
    {
        public new const int Version = 3;

        public VerticalStructLinkup(IAcadNet net) : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            TitleName = CadToolwareLocalizationDictionary.Подключение.GetLocalizedString();
        }

        /// <summary>
        /// The height of the linkup, in millimetres.
        /// </summary>
        [UgoProperty]
        public double Height { get; set; }

        /// <summary>
        /// How the vertical trace passes the linkup.
        /// </summary>
        [UgoProperty]
        public VerticalStructLinkupType LinkType { get; set; }

        public override Enum Image => LinkType switch
        {
            VerticalStructLinkupType.UpCork => Images.VS_LinkupUpCork,
            VerticalStructLinkupType.DownCork => Images.VS_LinkupDownCork,
            VerticalStructLinkupType.UpAngle => Images.VS_LinkupUpAngle,
            VerticalStructLinkupType.DownAngle => Images.VS_LinkupDownAngle,
            _ => Images.VS_Linkup,
        };

        /// <summary>
        /// Takes the settings of the height level the linkup is built at. The builder has set the
        /// height and the link type already; a plain linkup keeps nothing more, and kinds of
        /// linkups with parts of their own (fittings) choose them here.
        /// </summary>
        public virtual void InitializeWith(AcadHeightLevel level)
        {
            Guard.ThrowIf.Argument.IsNull(level, nameof(level));
        }

        public override string ToString()
        {
            // The ends of the trace are shown as its upper and lower points, for example
            // "Верхняя точка [ 3000мм ]".
            var format = LinkType switch
            {
                VerticalStructLinkupType.UpCork => CadToolwareLocalizationDictionary.ВерхняяТочка__0_мм_,
                VerticalStructLinkupType.DownCork => CadToolwareLocalizationDictionary.НижняяТочка__0_мм_,
                _ => CadToolwareLocalizationDictionary.Подключение__0_мм_,
            };

            return string.Format(format.GetLocalizedString(), Math.Round(Height));
        }
    }
}
