/*
 * Three property-visibility filters, each holding a panel and answering Visible from one boolean
 * flag on it. ScsPanel names them in DynamicPropertyFilter attributes to show or hide its
 * properties. Each constructor rejects a null panel, so Visible can read the flag without a null
 * check.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;

namespace Prisarix.ObjectLib.WireCommon.ScsPanel.Panel.PropertyVisible
{
    public class PropertyVisible
    {
        /// <summary>
        /// Visible follows IsPanelIndex. ScsPanel uses this filter on SlotNumber and PanelIndexPrp,
        /// so a derived panel returning false hides both.
        /// </summary>
        public sealed class IsScsPanelAreIndex : IFilterPropertyProvider
        {
            readonly IScsPanel _panel;

            public IsScsPanelAreIndex(IScsPanel panel)
            {
                Guard.ThrowIf.Argument.IsNull(panel, nameof(panel));
                _panel = panel;
            }

            public bool Visible => _panel.IsPanelIndex;
        }

        public sealed class IsScsPanelAreMarkable : IFilterPropertyProvider
        {
            readonly IScsPanel _panel;

            public IsScsPanelAreMarkable(IScsPanel panel)
            {
                Guard.ThrowIf.Argument.IsNull(panel, nameof(panel));
                _panel = panel;
            }

            public bool Visible => _panel.IsMarkablePanel;
        }

        /// <summary>
        /// Visible follows IsDoMarkingPrp, which in ScsPanel is true only when the panel is
        /// markable and marking is enabled. It decides whether PanelMarking is shown.
        /// </summary>
        public sealed class IsScsPanelDoMarking : IFilterPropertyProvider
        {
            readonly IScsPanel _panel;

            public IsScsPanelDoMarking(IScsPanel panel)
            {
                Guard.ThrowIf.Argument.IsNull(panel, nameof(panel));
                _panel = panel;
            }

            public bool Visible => _panel.IsDoMarkingPrp;
        }
    }
}
