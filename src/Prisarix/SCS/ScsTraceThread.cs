/*
 * Defines a thread of an SCS tube trace that titles itself with the localized description and the
 * height in millimetres. It has no text colour, no view parts and no model objects.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Data;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
    [UgoType(2111, Text = WireCommonLocalizationDictionary.ScsTraceTubeTrace, Version = ScsTraceThread.Version, IsVisibleInUgoEditor = false)]
    public sealed class ScsTraceThread(IAcadNet net) : TraceThread(net)
    {
        public const int Version = 4;

        /// <summary>
        /// Throws when the parent trace is missing or is not an ScsTrace.
        /// </summary>
        private ScsTrace TubeTrace => ParentTrace as ScsTrace ?? throw new NullReferenceException();

        /// <summary>
        /// If GetHeightString returns "2500", the title ends with "(H = 2500 мм)".
        /// </summary>
        public override string TitleName => $"{WireCommonLocalizationDictionary.ScsDscr.GetLocalizedString()}: " +
               $"(H = {GetHeightString()} мм)";

        public override CwColor TextColor => CwColor.None;

        public string ToolTip => string.Format("Test");

        public string LayerName => string.Empty;

        public override string ToString() => TitleName;

        public IReadOnlyList<IViewPart> GetViewParts() => new List<IViewPart>();

        /// <summary>
        /// Returns a new empty list on each call, so this thread adds nothing to the building
        /// model.
        /// </summary>
        public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            return [];
        }
    }
}
