/*
 * Highlights CAD objects by global id, picking a colour for each category from settings. When a
 * setting is CwColor.None, a fixed default colour is used instead. Every Add method ends in one
 * HighlightObjectsWithOlds call on the highlight manager, passing the ids and the colour's R, G
 * and B. Highlight state therefore lives in the manager, not in this class. Reset clears it, and
 * HighlightStructure clears before applying up to four colour groups in a fixed order.
 */
using Prisarix.Settings;
using Prisarix.Utils;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad;
using Prisarix.ModuleBase;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE
{
    /// <summary>
    /// Holds only the two injected services, so any number of calls can be made in any order;
    /// nothing is cached between them.
    /// </summary>
    [Component]
    public sealed class CaeObjectHighlightService : CwComponent, ICaeObjectHighlightService
    {
        #region Services

        private readonly ISettingsService _settingsService;
        private readonly IAcadHighlightManager _acadHighlightManager;

        /// <summary>
        /// Both services are required, and a null argument throws at construction rather than on
        /// the first highlight call.
        /// </summary>
        public CaeObjectHighlightService(ISettingsService settingsService, IAcadHighlightManager acadHighlightManager)
        {
            Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
            Guard.ThrowIf.Argument.IsNull(acadHighlightManager, nameof(acadHighlightManager));

            _acadHighlightManager = acadHighlightManager;
            _settingsService = settingsService;
        }

        #endregion

        #region ICaeObjectHighlighService

        public void Reset()
        {
            _acadHighlightManager.UnhighlightObjects();
        }

        /// <summary>
        /// Waits for the user's response to the prompt before clearing, so the current highlights
        /// stay visible while the prompt is shown.
        /// </summary>
        public void ResetWithResponse(string responseString)
        {
            _acadHighlightManager.WaitUserResponce(responseString);
            Reset();
        }

        /// <summary>
        /// Uses exactly the main-object colour and path, so it behaves the same as AddMainObject.
        /// </summary>
        public void AddSimpleObject(GlobalId id)
        {
            AddMainObjects(new[] { id });
        }

        public void AddMainObject(GlobalId id)
        {
            AddMainObjects(new[] { id });
        }

        /// <summary>
        /// Rejects a null list, but an empty list is still passed to the manager. The colour is
        /// read from settings on every call, so a changed setting takes effect on the next
        /// highlight.
        /// </summary>
        public void AddMainObjects(IReadOnlyList<GlobalId> ids)
        {
            Guard.ThrowIf.Argument.IsNull(ids, nameof(ids));
            var cwColor = _settingsService.GetColor(ColorTypes.MAIN_OBJS);

            if (cwColor == CwColor.None)
                cwColor = CwColors.Yellow;

            _acadHighlightManager.HighlightObjectsWithOlds(ids.ToArray(), cwColor.R, cwColor.G, cwColor.B);
        }

        public void AddWrongObject(GlobalId id)
        {
            AddWrongObjects(new[] { id });
        }

        /// <summary>
        /// Colour comes from RED_ERR_OBJS with red as the fallback, the same pair AddFalseObject
        /// builds for itself.
        /// </summary>
        public void AddWrongObjects(IReadOnlyList<GlobalId> ids)
        {
            var cwColor = _settingsService.GetColor(ColorTypes.RED_ERR_OBJS);
            if (cwColor == CwColor.None)
                cwColor = CwColors.Red;

            _acadHighlightManager.HighlightObjectsWithOlds(ids.ToArray(), cwColor.R, cwColor.G, cwColor.B);
        }

        /// <summary>
        /// Friend objects use FRIEND_OBJS and fall back to YellowGreen when the setting is None.
        /// </summary>
        public void AddFriendObjects(IReadOnlyList<GlobalId> ids)
        {
            Guard.ThrowIf.Argument.IsNull(ids, nameof(ids));
            var cwColor = _settingsService.GetColor(ColorTypes.FRIEND_OBJS);

            if (cwColor == CwColor.None)
                cwColor = CwColors.YellowGreen;

            _acadHighlightManager.HighlightObjectsWithOlds(ids.ToArray(), cwColor.R, cwColor.G, cwColor.B);
        }

        public void AddFriendObject(GlobalId id)
        {
            AddFriendObjects(new[] { id });
        }

        public void AddTrueObject(GlobalId id)
        {
            AddTrueObjects(new[] { id });
        }

        /// <summary>
        /// Repeats the colour lookup of AddWrongObjects inline instead of calling it, so a change
        /// to the error colour rule has to be made in both places.
        /// </summary>
        public void AddFalseObject(GlobalId id)
        {
            var cwColor = _settingsService.GetColor(ColorTypes.RED_ERR_OBJS);

            if (cwColor == CwColor.None) cwColor = CwColors.Red;

            _acadHighlightManager.HighlightObjectsWithOlds(new[] { id }, cwColor.R, cwColor.G, cwColor.B);
        }

        /// <summary>
        /// True objects use GREEN_OBJS and fall back to MediumSpringGreen.
        /// </summary>
        public void AddTrueObjects(IReadOnlyList<GlobalId> ids)
        {
            Guard.ThrowIf.Argument.IsNull(ids, nameof(ids));
            var cwColor = _settingsService.GetColor(ColorTypes.GREEN_OBJS);

            if (cwColor == CwColor.None) cwColor = CwColors.MediumSpringGreen;

            _acadHighlightManager.HighlightObjectsWithOlds(ids.ToArray(), cwColor.R, cwColor.G, cwColor.B);
        }

        /// <summary>
        /// The message is printed to the CAD console before any highlight is cleared or applied.
        /// </summary>
        public void HighlightStructure(ConnectHighlightInfo hlArg, string message)
        {
            _acadHighlightManager.AcadConsolePrint(message);
            HighlightStructure(hlArg);
        }

        public void HighlightStructure(ConnectHighlightInfo hlArg)
        {
            // Clearing first means only this structure is shown, even though each Add call keeps
            // earlier highlights.
            Reset();

            // Each group is sent only when it has items, so empty groups never reach the manager.
            // hlArg and all four lists must be non-null. Groups are sent in the order yellow,
            // green, red, yellow-green.
            if (hlArg.YellowObjects.Count > 0) AddMainObjects(hlArg.YellowObjects);
            if (hlArg.GreenObjects.Count > 0) AddTrueObjects(hlArg.GreenObjects);
            if (hlArg.RedObjects.Count > 0) AddWrongObjects(hlArg.RedObjects);
            if (hlArg.YellowGreenObjects.Count > 0) AddFriendObjects(hlArg.YellowGreenObjects);
        }

        #endregion
    }
}
