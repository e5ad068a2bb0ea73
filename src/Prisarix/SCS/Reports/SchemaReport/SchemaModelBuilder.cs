/*
 * Builds the cabling schema model from SchemaBuildingSettings and then draws it. BuildModel must
 * run first, and only once: it clears each level's lookups and adds one floor per level, with a
 * pipe column for each post and a box column for each shell. It then routes threads for work-place
 * ports and shell ports, and at the end it nulls the settings that the routing helpers read.
 * Routing adds a ThreadsData to the sides of the columns it uses: a column the thread crosses gets
 * left and right threads, and a column where it enters or leaves gets a bottom, top or single side
 * thread. DrawModel then renders the model onto a new net using the configured dimensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Reports.SchemaGenerator;
using static Prisarix.CwPlatform;
using Prisarix.SCS;

namespace Prisarix.SCS.Reports.SchemaReport
{
    using Floor = Prisarix.SCS.Reports.SchemaGenerator.Floor;

    internal sealed class SchemaModelBuilder
    {
        private readonly ISchemaDimensionsSettings _schemaDimensionsSettings;
        private readonly IAcadNetFactory _netFactory;


        /// <summary>
        /// Valid only until BuildModel finishes, and GetLevelByPost, LRtoShell and
        /// RouteBetweenOneLevelPosts read it; a second BuildModel call fails on _doc.Levels.
        /// </summary>
        private SchemaBuildingSettings _doc;
        /// <summary>
        /// Null until BuildModel runs; DrawModel dereferences it.
        /// </summary>
        private Model _model;

        public SchemaModelBuilder(SchemaBuildingSettings doc)
        {
            _doc = doc;
            _schemaDimensionsSettings = ResolveNotNull<ISchemaDimensionsSettings>();
            _netFactory = Prisarix.CwPlatform.ResolveNotNull<IAcadNetFactory>();
        }

        internal void BuildModel()
        {
            IList<LevelWrp> levels = _doc.Levels;
            // Clearing first keeps entries from an earlier build of the same LevelWrp objects out
            // of the lookups that are filled below.
            ClearLevels(levels);
            _model = new Model();

            // Floors, pipe columns and box columns must exist before routing, because routing
            // finds them through PostPipeDic and ShellBoxDic.
            CreateLevelsAndPosts(_model, levels);
            CreateShells(levels);

            CreateWps(_model, levels);
            CreateShellConnection(levels);
            // Runs after all routing, so each floor's last pipe column already holds its right
            // threads.
            AddThreadToPipeBoxLine();
            _doc = null;
        }

        internal void DrawModel()
        {
            SchemaDimensions dim =
                ((ISchemaReportSettingsT<SchemaDimensions>)
                _schemaDimensionsSettings).GetDimension();

            // Without configured dimensions nothing is drawn.
            if (dim == null) return;

            var calcDimensions = new CalcDimensions(dim);
            _model.Draw(_netFactory.NewNet(), calcDimensions);
        }

        /// <summary>
        /// For each floor that has pipe columns, copies the threads leaving its last pipe column
        /// onto the floor's PipeBoxLine.
        /// </summary>
        private void AddThreadToPipeBoxLine()
        {
            foreach (Floor floor in _model.Floors)
            {
                int arrayLength = floor.FloorPipeColumns.Length;
                if (arrayLength == 0) continue;

                FloorPipeColumn floorPipeColumn =
                    floor.FloorPipeColumns[arrayLength - 1];

                var rightThreads = new List<StructSchemaThread>();

                foreach (StructSchemaThread leftThread in floorPipeColumn.SchemaThreadsRight)
                {
                    // Looks up the right-hand thread by thread type; types that have none are
                    // skipped.
                    StructSchemaThread rightThread =
                        floorPipeColumn.GetRightThread(leftThread.DataContainer.ThreadType);

                    if (rightThread == null) continue;
                    rightThreads.Add(rightThread);
                }

                foreach (StructSchemaThread rightThread in rightThreads)
                {
                    floor.PipeBoxLine.AddThread(rightThread.DataContainer);
                }
            }
        }

        /// <summary>
        /// A shell port with an empty post way is routed within its level; any other port is routed
        /// through its posts.
        /// </summary>
        private void CreateShellConnection(IList<LevelWrp> levels)
        {
            foreach (LevelWrp level in levels)
            {
                foreach (KeyValuePair<IScsPort, IAcadObject> pair in level.ShellPortDic)
                {
                    if (pair.Key.PostsWay.Count == 0)
                        RouteSSameLevelConnection(level, pair);
                    else
                        RouteSSVerticalConnection(level, pair);
                }
            }
        }

        /// <summary>
        /// Route for a shell port through posts: out of the owner's box, along the pipe columns
        /// from the first post, from post to post, and then into the port's shell on the last
        /// post's level.
        /// </summary>
        private void RouteSSVerticalConnection(LevelWrp level, KeyValuePair<IScsPort, IAcadObject> pair)
        {
            ThreadsData data = GetThreadData(pair.Key);
            IAcadNode mainMasterOwner = pair.Key.MainAcadNodeOwner;
            IAcadObject shell = pair.Value;
            
            if (shell == null) return;
            if (mainMasterOwner == null) return;

            AddThreadFromBoxToPost(level, mainMasterOwner, data);

            IList<IWcPostObject> postObjects = pair.Key.PostsWay;
            // PostsWay is non-empty here, because CreateShellConnection sends empty ways to the
            // same-level route.
            RLtoPost(level, data, postObjects[0]);

            for (var i = 0; i < postObjects.Count - 1; i++)
            {
                RouteBetweenPostObject(postObjects[i], postObjects[i + 1], data);
            }

            LRtoShell(postObjects[^1], shell, data);
        }

        /// <summary>
        /// Walks the boxes in ShellBoxDic order. Each box before the one matching shell gets
        /// threads on both sides of both columns. The matching box's left column gets left and
        /// bottom threads, and the walk stops there, so later boxes get nothing.
        /// </summary>
        private void AddThreadFromBoxToPost(LevelWrp level, IAcadObject shell, ThreadsData data)
        {
            foreach (KeyValuePair<IAcadObject,BoxColumn> pair in level.ShellBoxDic)
            {
                BoxColumn boxColumn = pair.Value;
                if (pair.Key == shell)
                {
                    boxColumn.LeftColumn.AddLeftThread(data);
                    boxColumn.LeftColumn.AddBottomThread(data);
                    return;
                }

                boxColumn.LeftColumn.AddLeftThread(data);
                boxColumn.LeftColumn.AddRightThread(data);
                
                boxColumn.RightColumn.AddLeftThread(data);
                boxColumn.RightColumn.AddRightThread(data);
            }
        }

        private void RouteSSameLevelConnection(LevelWrp level, KeyValuePair<IScsPort, IAcadObject> pair)
        {
            ThreadsData data = GetThreadData(pair.Key);

            IAcadNode mainShell = pair.Key.MainAcadNodeOwner;
            IAcadObject portShell = pair.Value;

            bool isPortInLevel = false, isMasterInLevel = false;
            // Uses reference comparison; routing happens only when both shells are among the
            // level's shells.
            foreach (IScsShell shell in level.Shells)
            {
                if (shell == mainShell)
                {
                    isMasterInLevel = true;
                }

                if (shell == portShell)
                {
                    isPortInLevel = true;
                }
            }

            if (!isPortInLevel || !isMasterInLevel)
                return;

            if (mainShell == null)
                return;

            if (mainShell == portShell)
                return;

            // The indices record the first and second match in ShellBoxDic order, whichever shell
            // each one is, so portOrderNumber is the earlier box and mainOrderNumber the later
            // one. Example: with boxes A, B, C, D and the shells at B and D, the values are 1 and
            // 3.
            int portOrderNumber = -1, mainOrderNumber = -1;

            int i = 0;
            foreach (KeyValuePair<IAcadObject, BoxColumn> pair1 in level.ShellBoxDic)
            {
                if (mainShell == pair1.Key || portShell == pair1.Key)
                {
                    if (portOrderNumber == -1)
                        portOrderNumber = i;
                    else
                    {
                        mainOrderNumber = i;
                        break;
                    }
                }

                i++;
            }

            // Without a second match, a localized error is thrown.
            if (mainOrderNumber == -1)
                throw new Exception(AddIn.Localization.ScsAddinLocalizationDictionary.ОшибкаПостроенияСети.GetLocalizedString());

            i = 0;
            // With 1 and 3: B's right column gets bottom and right threads, C gets both sides of
            // both columns, D's left column gets bottom and left threads, and the walk stops.
            foreach (BoxColumn boxColumn in level.ShellBoxDic.Values)
            {
                if (i == portOrderNumber)
                {
                    boxColumn.RightColumn.AddBottomThread(data);
                    boxColumn.RightColumn.AddRightThread(data);
                }
                else if (i == mainOrderNumber)
                {
                    boxColumn.LeftColumn.AddBottomThread(data);
                    boxColumn.LeftColumn.AddLeftThread(data);
                    break;
                }
                else if (i > portOrderNumber && i < mainOrderNumber)
                {
                    boxColumn.LeftColumn.AddRightThread(data);
                    boxColumn.LeftColumn.AddLeftThread(data);
                    boxColumn.RightColumn.AddRightThread(data);
                    boxColumn.RightColumn.AddLeftThread(data);
                }

                i++;
            }
        }

        private void ClearLevels(IList<LevelWrp> levels)
        {
            foreach (LevelWrp level in levels)
            {
                level.ClearDic();
            }
        }

        /// <summary>
        /// Each level gets one work-place column, created at its first work place and shared by the
        /// rest. Its left and bottom threads are assigned, not combined, so the last work place
        /// that uses threads decides them.
        /// </summary>
        private void CreateWps(Model model, IList<LevelWrp> levels)
        {
            foreach (LevelWrp level in levels)
            {
                Floor floor = level.Floor;
                foreach (ScsWorkPlace wp in level.WpList)
                {
                    WorkPlaceColumn workplace = level.Workklace;
                    if (workplace == null)
                    {
                        level.Workklace = workplace =
                            floor.FloorWorkPlaceColumn.AddWorkPlaceColumn();
                    }

                    ScsThreadType threadType = wp.GetUsingThreads();
                    // A work place that uses no threads still causes the column to exist, but its
                    // ports are not routed.
                    if (threadType == ScsThreadType.None) continue;

                    workplace.Column.LeftThreads = threadType;
                    workplace.Column.BottomThreads = threadType;

                    foreach (IScsPort port in wp.WpPorts)
                    {
                        if (port.PostsWay.Count == 0)
                            RouteWpSameLevelConnection(level, port);
                        else
                            RouteWpVerticalConnection(level, port);
                    }
                }
            }
        }

        /// <summary>
        /// Route for a work-place port through posts. The thread goes into the floor's line column
        /// and crosses every box on the level. It then runs along the pipe columns from the first
        /// post, from post to post, and into the owner shell of the port's master on the last
        /// post's level.
        /// </summary>
        private void RouteWpVerticalConnection(LevelWrp level, IScsPort port)
        {
            ThreadsData data = GetThreadData(port);

            // The cast throws if the port is not an IAcadMasterSlaveObject; a missing master or
            // owner ends the route before anything is added.
            IAcadNode? mainMasterOwner = ((IAcadMasterSlaveObject)port).Master?.MainAcadNodeOwner;
            if (mainMasterOwner == null) return;

            if (level.Floor.FloorBoxColumn.Columns.Length != 0)
            {
                // CreateShells appends the line column after the box columns, so it is the last
                // one; the as-cast leaves lc null for any other column type.
                var lc = level.Floor.FloorBoxColumn.Columns[^1] as LineColumn;
                lc?.AddThread(data);
            }

            AddThreadToBoxes(level, data);

            IList<IWcPostObject> postList = port.PostsWay;
            RLtoPost(level, data, postList[0]);

            for (int i = 0; i < postList.Count - 1; i++)
            {
                RouteBetweenPostObject(postList[i], postList[i + 1], data);
            }

            LRtoShell(postList[^1], mainMasterOwner, data);
        }

        /// <summary>
        /// On the level that holds the post object, the post's pipe column gets a right thread and
        /// every later pipe column gets both sides; the thread is then carried through the boxes to
        /// masterShell.
        /// </summary>
        private void LRtoShell(IWcPostObject postObject, IAcadObject masterShell, ThreadsData data)
        {
            LevelWrp? level = GetLevelByPost(postObject);
            // A post object that belongs to no level ends the route without adding anything.
            if (level == null) return;

            Post postNumber = _doc.GetPostNumber(postObject);

            var startReached = false;
            foreach (KeyValuePair<Post,FloorPipeColumn> pair in level.PostPipeDic)
            {
                if (startReached || pair.Key == postNumber)
                {
                    FloorPipeColumn column = pair.Value;

                    if (pair.Key == postNumber)
                    {
                        startReached = true;
                        column.AddRightThread(data);
                        continue;
                    }

                    column.AddLeftThread(data);
                    column.AddRightThread(data);
                }
            }
            AddThreadToShell(level, masterShell, data);
        }

        /// <summary>
        /// Boxes before masterShell are crossed on both columns, masterShell's left column gets
        /// left and bottom threads, and later boxes are left untouched.
        /// </summary>
        private void AddThreadToShell(LevelWrp level, IAcadObject masterShell, ThreadsData data)
        {
            foreach (KeyValuePair<IAcadObject, BoxColumn> pair in level.ShellBoxDic)
            {
                BoxColumn boxColumn = pair.Value;
                if (pair.Key != masterShell)
                {
                    boxColumn.RightColumn.AddRightThread(data);
                    boxColumn.RightColumn.AddLeftThread(data);
                    boxColumn.LeftColumn.AddLeftThread(data);
                    boxColumn.LeftColumn.AddRightThread(data);
                    continue;
                }

                boxColumn.LeftColumn.AddLeftThread(data);
                boxColumn.LeftColumn.AddBottomThread(data);
                break;
            }
        }

        /// <summary>
        /// Links two consecutive post objects. On a single level it threads the pipe columns
        /// between them; across levels, the lower floor's pipe gets a top thread and the upper
        /// floor's pipe a bottom thread. Distinct levels with an equal Level value, or a post
        /// object found on no level, add nothing.
        /// </summary>
        private void RouteBetweenPostObject(IWcPostObject po1, IWcPostObject po2, ThreadsData data)
        {
            LevelWrp? level1 = GetLevelByPost(po1);
            LevelWrp? level2 = GetLevelByPost(po2);

            if (level1 == null || level2 == null) return;

            if (level1 == level2)
            {
                RouteBetweenOneLevelPosts(po1, po2, data, level1);
                return;
            }

            if (level1.Level < level2.Level)
            {
                FloorPipeColumn pipe1 = level1.GetPipeByNumber(po1);
                FloorPipeColumn pipe2 = level2.GetPipeByNumber(po2);
                
                pipe1.AddTopThread(data);
                pipe2.AddBottomThread(data);
            }
            else if (level1.Level > level2.Level)
            {
                FloorPipeColumn pipe2 = level1.GetPipeByNumber(po2);
                FloorPipeColumn pipe1 = level2.GetPipeByNumber(po1);

                pipe2.AddBottomThread(data);
                pipe1.AddTopThread(data);
            }
        }

        /// <summary>
        /// Orders the posts by PostNumber and then walks PostPipeDic from the first to the second,
        /// so the walk stops early only if PostPipeDic lists posts in that order. Example: with
        /// posts 1 to 4, p1 = 3 and p2 = 1 are swapped; column 1 gets a right thread, column 2 left
        /// and right threads, column 3 a left thread, and the walk stops.
        /// </summary>
        private void RouteBetweenOneLevelPosts(IWcPostObject po1, IWcPostObject po2, ThreadsData data, LevelWrp level1)
        {
            Post p1 = _doc.GetPostNumber(po1);
            Post p2 = _doc.GetPostNumber(po2);

            if (p1.PostNumber > p2.PostNumber)
            {
                Post temp = p1;
                p1 = p2;
                p2 = temp;
            }
            
            var startReached = false;
            foreach (KeyValuePair<Post,FloorPipeColumn> pair in level1.PostPipeDic)
            {
                if (startReached || pair.Key == p1)
                {
                    FloorPipeColumn column = pair.Value;

                    if (pair.Key == p1)
                    {
                        startReached = true;
                        // If both objects sit on the same post, nothing is added and the loop runs
                        // to the end without effect.
                        if (p1 != p2) 
                            column.AddRightThread(data);
                        continue;
                    }
                    
                    if (p1 != p2) 
                        column.AddLeftThread(data);
                    
                    if (pair.Key == p2)
                        break;

                    if (p1 != p2) 
                        column.AddRightThread(data);
                }
            }
        }

        /// <summary>
        /// Linear search where the first level whose PostObjectList holds the object wins; it reads
        /// _doc, so it works only during BuildModel.
        /// </summary>
        private LevelWrp? GetLevelByPost(IWcPostObject postObject)
        {
            foreach (LevelWrp level in _doc.Levels)
            {
                if (level.PostObjectList.Contains(postObject))
                    return level;
            }

            return null;
        }

        /// <summary>
        /// Matches with Post.Contain rather than by post number: the matching post's column gets a
        /// right thread, every later column gets both sides, and earlier columns are untouched.
        /// </summary>
        private void RLtoPost(LevelWrp level, ThreadsData data, IWcPostObject postObject)
        {
            var startReached = false;
            foreach (KeyValuePair<Post,FloorPipeColumn> pair in level.PostPipeDic)
            {
                FloorPipeColumn column = pair.Value;

                if (startReached || pair.Key.Contain(postObject))
                {
                    if (pair.Key.Contain(postObject))
                    {
                        startReached = true;
                        column.AddRightThread(data);
                        continue;
                    }

                    column.AddLeftThread(data);
                    column.AddRightThread(data);
                }
            }
        }

        /// <summary>
        /// Crosses every box on the level, on both columns and both sides.
        /// </summary>
        private static void AddThreadToBoxes(LevelWrp level, ThreadsData data)
        {
            foreach (BoxColumn boxColumn in level.ShellBoxDic.Values)
            {
                boxColumn.RightColumn.AddRightThread(data);
                boxColumn.RightColumn.AddLeftThread(data);
                
                boxColumn.LeftColumn.AddLeftThread(data);
                boxColumn.LeftColumn.AddRightThread(data);
            }
        }

        /// <summary>
        /// Adds each used cord with its cable count, skips cords for which IsEmptyDbRef is true,
        /// and takes the thread type from the port.
        /// </summary>
        private ThreadsData GetThreadData(IScsPort port)
        {
            var threadsData = new ThreadsData();

            foreach (CabelRecord cabelRecord in port.UsingCords)
            {
                var cord = cabelRecord.UsingCord as ScsCord;
                if (cord.IsEmptyDbRef()) continue;

                threadsData.AddThreadData(cord, cabelRecord.CabelCount);
            }

            threadsData.ThreadType = port.GetThreadType();

            return threadsData;
        }

        /// <summary>
        /// Unlike the vertical route, the thread enters the line column before the master checks,
        /// so it is added there even when the master is missing or not on this level.
        /// </summary>
        private void RouteWpSameLevelConnection(LevelWrp level, IScsPort port)
        {
            ThreadsData threadsData = GetThreadData(port);

            if (level.Floor.FloorBoxColumn.Columns.Length != 0)
            {
                var lc = level.Floor.FloorBoxColumn.Columns[^1] as LineColumn;
                lc?.AddThread(threadsData);
            }

            IAcadNode? mainMasterOwner = ((IAcadMasterSlaveObject)port).Master?.MainAcadNodeOwner;
            if (mainMasterOwner == null) return;
            
            if (port.MainAcadNodeOwner == null) return;
            // Boxes are threaded only when the master's owner shell is one of this level's shells.
            if (level.Shells.All(shellIter => shellIter != mainMasterOwner)) return;

            RLtoShell(level, threadsData, mainMasterOwner);
        }

        /// <summary>
        /// Starts at the master's box, whose right column gets bottom and right threads, and
        /// crosses every later box; boxes before it are untouched.
        /// </summary>
        private static void RLtoShell(LevelWrp level, ThreadsData data, IAcadObject mainMasterOwner)
        {
            var startReached = false;
            foreach (KeyValuePair<IAcadObject, BoxColumn> shell in level.ShellBoxDic)
            {
                if (startReached || shell.Key == mainMasterOwner)
                {
                    BoxColumn boxColumn = shell.Value;
                    if (!startReached && shell.Key == mainMasterOwner)
                    {
                        startReached = true;
                        boxColumn.RightColumn.AddBottomThread(data);
                        boxColumn.RightColumn.AddRightThread(data);
                    }
                    else
                    {
                        boxColumn.RightColumn.AddRightThread(data);
                        boxColumn.RightColumn.AddLeftThread(data);

                        boxColumn.LeftColumn.AddLeftThread(data);
                        boxColumn.LeftColumn.AddRightThread(data);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one box column per shell, in level.Shells order, keyed by shell in ShellBoxDic; a
        /// line column 100 wide is appended last, which is where the work-place routes find it.
        /// </summary>
        private void CreateShells(IList<LevelWrp> levels)
        {
            foreach (LevelWrp level in levels)
            {
                List<IScsShell> shells = level.Shells;
                Floor floor = level.Floor;

                foreach (IScsShell shell in shells)
                {
                    BoxColumn boxColumn = floor.FloorBoxColumn.AddBoxColumn();
                    boxColumn.Shell = shell;

                    level.ShellBoxDic.Add((IAcadObject)shell, boxColumn);
                }

                floor.FloorBoxColumn.AddLineColumn().ColumnWidth = 100;
            }
        }

        /// <summary>
        /// Every floor gets a pipe column for each post in the document-wide PostList, in list
        /// order, so all floors share the same Post keys in PostPipeDic.
        /// </summary>
        private void CreateLevelsAndPosts(Model model, IList<LevelWrp> levels)
        {
            foreach (LevelWrp level in levels)
            {
                Floor floor = model.AddFloor();
                level.Floor = floor;

                foreach (Post postNumber in _doc.PostList)
                {
                    FloorPipeColumn pipeColumn = floor.AddPipeColumn();
                    level.PostPipeDic.Add(postNumber, pipeColumn);
                }
            }
        }
    }
}
