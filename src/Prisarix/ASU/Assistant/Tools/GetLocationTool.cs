/*
 * Reports where things go: the buildings that have levels, the chosen levels, and what still waits
 * for a place. Run picks the levels from the level, plan or building arguments, or takes every
 * level in order when none is given. It counts rooms over the chosen levels, and LocationViews
 * builds one view per level with rooms listed or only counted. The unplaced list is capped at 50,
 * and More joins the notes on room counts and unplaced items.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Assistant.Tools
{
    /// <summary>Read where things are to be placed.</summary>
    public static class GetLocationTool
    {
        /// <summary>More rooms than this over several levels are counted, not listed.</summary>
        public const int MaxRooms = 40;

        /// <summary>The longest list of things waiting for a place one answer holds.</summary>
        public const int MaxUnplaced = 50;

        public static GetLocationResult Run(
            AssistantContext context,
            ICadPlans? plans,
            GetLocationArgs args)
        {
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));
            Guard.ThrowIf.Argument.IsNull(plans, nameof(plans));
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));

            var v_Plans = plans!;

            var v_Model = context.Model;
            ImmutableArray<DbSpatialLevel> v_Levels = Levels(v_Model, v_Plans, args);
            int v_Rooms = v_Levels.Sum(b_Level => v_Model.Spatial.Rooms.On(b_Level).Length);

            // Rooms are listed when a single level is read, however many rooms it has, or when the
            // chosen levels hold 40 rooms or fewer in total. For example, three levels with 55
            // rooms are counted, not listed, while one level with 80 rooms is listed.
            bool v_Listed = v_Levels.Length <= 1 || v_Rooms <= MaxRooms;

            ImmutableArray<IPlaceable> v_Unplaced = v_Model.Spatial.Places.Unplaced;
            var v_Views = new LocationViews(v_Model, ProjectPlans.All(v_Model, v_Plans));

            ImmutableArray<BuildingView> v_Buildings = Buildings(v_Model);
            ImmutableArray<LevelView> v_ViewLevels = v_Levels.Select(
                b_Level => v_Views.Level(b_Level, v_Listed)).ToImmutableArray();
            ImmutableArray<string> v_ViewUnplaced = v_Unplaced.Take(MaxUnplaced).Select(b_Placeable => b_Placeable.Label)
                .ToImmutableArray();
            int? v_ViewRooms = v_Listed ? null : v_Rooms;

            // When 50 or fewer items are unplaced, the second count is zero or negative, and More
            // adds no note for them.
            string? v_Note = More(v_ViewRooms, v_Unplaced.Length - MaxUnplaced);

            return new GetLocationResult(v_Buildings, v_ViewLevels, v_ViewUnplaced, v_Note);
        }

        /// <summary>
        /// Level and plan exclude each other. Building is allowed only with level, where it tells
        /// apart levels that share a name. A plan reads the one level it lies on, and with no
        /// arguments every level is read in model order.
        /// </summary>
        private static ImmutableArray<DbSpatialLevel> Levels(
            Prisarix.ASU.Core.ProjectModel.AsuProjectModel p_Model,
            ICadPlans p_Plans,
            GetLocationArgs p_Paging)
        {
            if (!string.IsNullOrWhiteSpace(p_Paging!.Level))
            {
                if (!string.IsNullOrWhiteSpace(p_Paging.Plan))
                {
                    throw new ToolFailure("invalid_argument",
                        "Give either plan or level");
                }

                // LevelNames resolves the level name, narrowed by building when one is given.
                return ImmutableArray.Create(LevelNames.Find(p_Model, p_Paging.Level, p_Paging.Building));
            }

            if (!string.IsNullOrWhiteSpace(p_Paging.Building))
            {
                throw new ToolFailure("invalid_argument",
                    "Building tells apart levels of one name: give level");
            }

            return !string.IsNullOrWhiteSpace(p_Paging.Plan)
                ? ImmutableArray.Create(ProjectPlans.Find(p_Model, p_Plans, p_Paging.Plan).Level)
                : p_Model.Spatial.Levels.InOrder;
        }

        private static string? More(int? p_Counted, int p_Left)
        {
            string?[] v_Manners = new[]
            {
                p_Counted is { } v_Count
                    ? $"{v_Count} rooms are more than a read lists: roomCount tells how many each level has, give plan or level to read the rooms of one"
                    : null,
                p_Left > 0 ? $"{p_Left} more wait for a place, not listed: place takes them by element" : null,
            };

            // Returns null when neither note applies. Otherwise the notes are joined with ". ".
            return v_Manners.OfType<string>().ToArray() is { Length: > 0 } v_Notes ? string.Join(". ", v_Notes) : null;
        }

        /// <summary>
        /// Keeps only buildings that at least one level stands in. Levels whose building has no
        /// territory element are skipped by OfType. Each kept building is reported with its full
        /// number and the origin's X, Y and rotation.
        /// </summary>
        private static ImmutableArray<BuildingView> Buildings(Prisarix.ASU.Core.ProjectModel.AsuProjectModel p_Model)
        {
            Prisarix.ASU.Core.ProjectModel.Spatial.ProjectTerritories v_Spatial = p_Model.Territories;

            var v_Standing = p_Model.Spatial.Levels.InOrder
                .Select(b_Level => (Prisarix.ObjectLib.ASU.Db.Project.DbAsuSystemElement?)v_Spatial.ElementOf(RowRef.BuildingOf(b_Level)))
                .OfType<Prisarix.ObjectLib.ASU.Db.Project.DbAsuSystemElement>().Select(b_Territory => v_Spatial.BuildingOf(b_Territory).DbId).ToHashSet();

            return v_Spatial.Buildings().Where(b_Building => v_Standing.Contains(b_Building.DbId)).Select(
                    b_Building =>
                    {
                        BuildingOrigin v_Origin = v_Spatial.OriginOf(b_Building);

                        return new BuildingView(p_Model.Systems.FullNumber(b_Building),
                            v_Origin.X,
                            v_Origin.Y,
                            v_Origin.Rotation);
                    })
                .ToImmutableArray();
        }
    }
}
