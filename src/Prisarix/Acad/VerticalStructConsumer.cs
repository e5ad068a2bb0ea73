using System;
using System.Linq;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Localization;
using Prisarix.Acad.NetBuilder;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad
{
    /// <summary>
    /// The consumer at the end of a vertical trace object: it stands for the object the trace
    /// belongs to, at the object's connection height, and on a leaf object is tied to the
    /// structure by a join segment of no length.
    /// </summary>
    [UgoType(153, Version = Version)]
    public class VerticalStructConsumer : VerticalStructDevice, IVerticalStructConsumer
    {
        public new const int Version = 3;

        public VerticalStructConsumer(IAcadNet net) : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            TitleName = CadToolwareLocalizationDictionary.Прибор.GetLocalizedString();
        }

        public override Enum Image => Images.VS_Consumer;

        /// <summary>
        /// The vertical trace object the consumer belongs to.
        /// </summary>
        public ITraceVerticalObject Consumer => MainAcadNodeOwner as ITraceVerticalObject;

        /// <summary>
        /// The connection height of the object the consumer belongs to; the stored height while the
        /// consumer belongs to none.
        /// </summary>
        public override double Height
        {
            get => Consumer?.ConnectionHeightMm ?? base.Height;
            set => base.Height = value;
        }

        /// <summary>
        /// The segment that ties the consumer to the structure; made and saved on first use.
        /// </summary>
        public ITraceSegment JoinSegment
        {
            get
            {
                var segment = ContentList.OfType<TraceSegment>().FirstOrDefault();
                return segment ?? CreateJoinSegment();
            }
        }

        private ITraceSegment CreateJoinSegment()
        {
            var segment = Net.ObjectFactory.CreateDo<TraceSegment>(AcId.paperId);
            AddChild(segment);

            // Saved right after AddChild so the new child is stored with the consumer.
            Save();

            return segment;
        }

        public override string ToString()
        {
            return string.Format(CadToolwareLocalizationDictionary.Прибор__0_мм_.GetLocalizedString(), Math.Round(Height));
        }
    }
}
