/*
 * Groups small visibility predicates, each an IFilterPropertyProvider that takes one panel or
 * module at construction and recomputes Visible from that object's current state on every read, so
 * the answer follows later changes to the object. Every constructor guards its argument with
 * ThrowIf.Argument.IsNull before storing it. Some pairs split a case between them:
 * AutoPanelMultiLetterCode and UserPanelMultiLetterCode are exact complements, and the two
 * commutation/second-view checks are never both true for one panel.
 */
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.Panels.PropertyVisible;

public class PropertyVisible
{
    public sealed class AutoPanelMultiLetterCode : IFilterPropertyProvider
    {
        public AutoPanelMultiLetterCode(ScsSwitchUtpPanel panel)
        {
            ThrowIf.Argument.IsNull(panel);

            _panel = panel;
        }


        /// <summary>
        /// True while the user has not set the multi-letter code, the exact negation of
        /// UserPanelMultiLetterCode.Visible for the same panel.
        /// </summary>
        public bool Visible => !_panel.SetMultiLetterPanelCodeByUser;

        private readonly ScsSwitchUtpPanel _panel;
    }

    public sealed class AutoSortIsAutoMultyPanelSort : IFilterPropertyProvider
    {
        public AutoSortIsAutoMultyPanelSort(IAutoSortValueProvider module)
        {
            ThrowIf.Argument.IsNull(module);

            _module = module;
        }


        /// <summary>
        /// Visible only for AUTO_MULTY_PANEL_SORT; any other AutoSortValue hides the property.
        /// </summary>
        public bool Visible => _module.AutoSortValue == ScsPanelAutoSortEnum.AUTO_MULTY_PANEL_SORT;

        private readonly IAutoSortValueProvider _module;
    }

    public sealed class IsAssembledPanel : IFilterPropertyProvider
    {
        public IsAssembledPanel(ScsSwitchPanel panel)
        {
            ThrowIf.Argument.IsNull(panel);

            _panel = panel;
        }


        /// <summary>
        /// Decided by the runtime type of the panel's Db: a null Db, or any Db that is not a
        /// DbSwitchPanelKit, gives false.
        /// </summary>
        public bool Visible => _panel.Db is DbSwitchPanelKit;

        private readonly ScsSwitchPanel _panel;
    }

    public sealed class IsDbPanel : IFilterPropertyProvider
    {
        public IsDbPanel(IScsSwitchUtpPanel panel)
        {
            ThrowIf.Argument.IsNull(panel);

            _panel = panel;
        }

        /// <summary>
        /// Exact runtime type comparison, so a type derived from ScsSwitchUtpPanel, or any other
        /// IScsSwitchUtpPanel implementation, gives false.
        /// </summary>
        public bool Visible => _panel.GetType() == typeof(ScsSwitchUtpPanel);


        private readonly IScsSwitchUtpPanel _panel;
    }

    public sealed class IsHasCommutationAndIsNotHasSecondView : IFilterPropertyProvider
    {
        public IsHasCommutationAndIsNotHasSecondView(IScsGroupPanel panel)
        {
            ThrowIf.Argument.IsNull(panel);
            _panel = panel;
        }


        /// <summary>
        /// Needs HasCommutation true and HasSecondView false at once; when both flags are true or
        /// both are false, this and IsHasSecondViewAndIsNotHasCommutation both give false.
        /// </summary>
        public bool Visible => _panel is {HasCommutation: true, HasSecondView: false};


        private readonly IScsGroupPanel _panel;
    }

    public sealed class IsHasPhoneCross : IFilterPropertyProvider
    {
        public IsHasPhoneCross(IScsGroupPanel panel)
        {
            ThrowIf.Argument.IsNull(panel);
            _panel = panel;
        }


        public bool Visible => _panel.HasPhoneCross;


        private readonly IScsGroupPanel _panel;
    }

    public sealed class IsHasSecondViewAndIsNotHasCommutation : IFilterPropertyProvider
    {
        public IsHasSecondViewAndIsNotHasCommutation(IScsGroupPanel panel)
        {
            ThrowIf.Argument.IsNull(panel);

            _panel = panel;
        }


        /// <summary>
        /// The same test with the two flags swapped, so for one panel at most one of the two
        /// classes reports true.
        /// </summary>
        public bool Visible => _panel is { HasSecondView: true, HasCommutation: false };


        private readonly IScsGroupPanel _panel;
    }

    public sealed class IsNotHasCommutation : IFilterPropertyProvider
    {
        public IsNotHasCommutation(IScsGroupPanel panel)
        {
            ThrowIf.Argument.IsNull(panel);
            _panel = panel;
        }


        public bool Visible => !_panel.HasCommutation;


        private readonly IScsGroupPanel _panel;
    }

    public sealed class IsNotHasSecondView : IFilterPropertyProvider
    {
        public IsNotHasSecondView(IScsGroupPanel panel)
        {
            ThrowIf.Argument.IsNull(panel);
            _panel = panel;
        }


        public bool Visible => !_panel.HasSecondView;


        private readonly IScsGroupPanel _panel;
    }

    public sealed class IsPreAssembledPanel : IFilterPropertyProvider
    {
        public IsPreAssembledPanel(ScsSwitchPanel panel)
        {
            ThrowIf.Argument.IsNull(panel);

            _panel = panel;
        }


        /// <summary>
        /// Uses the is operator, so a Db of type DbScsSwitchUtpPanel or a type derived from it
        /// gives true, and a null Db gives false.
        /// </summary>
        public bool Visible => _panel.Db is Db.DbPanels.DbScsSwitchUtpPanel;


        private readonly ScsSwitchPanel _panel;
    }

    public sealed class UserPanelMultiLetterCode : IFilterPropertyProvider
    {
        public UserPanelMultiLetterCode(ScsSwitchUtpPanel panel)
        {
            ThrowIf.Argument.IsNull(panel);

            _panel = panel;
        }


        /// <summary>
        /// Exact complement of AutoPanelMultiLetterCode for the same panel.
        /// </summary>
        public bool Visible => _panel.SetMultiLetterPanelCodeByUser;


        private readonly ScsSwitchUtpPanel _panel;
    }
}
