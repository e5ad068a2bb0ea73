/*
 * Keeps one building's data for schema generation and turns it into a tree and a drawn model.
 * SetData sorts the given objects into area contours and posts grouped by PostName, reconciles
 * PostList, groups the contours' objects by floor, and rebuilds BuildingItem. CreateModel passes
 * this object to a SchemaModelBuilder and builds the model while SchemaObjects and Levels are
 * still filled, then clears both. DrawModel works only after CreateModel. GetPostNumber and
 * GetFloorNumber answer lookups against PostList and Levels.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE;
using static Prisarix.CAE.Images;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.SCS.AddIn.Reports.Schema.Generator;
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
 

namespace Prisarix.SCS.Reports.SchemaReport
{
    /// <summary>
    /// Настройки по зданию
    /// </summary>
    [Document(Name = "Настройки по зданию",
        Text = ScsAddinLocalizationDictionary.НастройкиПоЗданию,
        Category = StudioCoreLocalizationDictionary.Настройки,
        Icon = Prisarix.CAE.Images.Building,
        IconSmall = Prisarix.CAE.Images.Building,
        Description = ScsAddinLocalizationDictionary.НастройкиПоЗданию,
        Creator = typeof (SchemaBuildingSettingsCreator),
        Serializer = typeof (SchemaBuildingSettingsSerializer),
        ViewTypes = new[] { typeof(BuildingSettingsControl)},
        IsCanBeCreatedByUI = false,
        FileExt = new [] { "xml",})]
    public sealed class SchemaBuildingSettings : BrineRiaDirty
    {        
        // Stays null until CreateModel runs; DrawModel checks for null to tell whether a model
        // exists.
        private SchemaModelBuilder _schemaBuilder;
        private readonly IAcadArxService _acadArxService;
        private readonly IAcadWoLinker _acadServicesLinkService;

        // BuildingIndex is set first because AnalyzePosts and AddNewPost stamp it into every Post
        // they create.
        internal void SetData(int buildingIndex, List<IAcadObject> objectList, IAcadNet net)
        {
            BuildingIndex = buildingIndex;            
            
            var areaContours = new List<IAreaContour>();
            IDictionary<string, List<IWcPostObject>> postDic = new Dictionary<string, List<IWcPostObject>>();
            // The two checks are independent, so an object that is both a contour and a post
            // object lands in both collections.
            foreach (var acadObject in objectList)
            {
                var contour = acadObject as IAreaContour;
                if (contour != null)
                {
                    areaContours.Add(contour);
                }
                var postObject = acadObject as IWcPostObject;
                if (postObject != null)
                {
                    var postName = postObject.PostName;
                    // For objects with PostName "A", "A" and "B" this gives {"A": [o1, o2], "B":
                    // [o3]}.
                    if (!postDic.ContainsKey(postName))
                    {
                        postDic.Add(postName, new List<IWcPostObject>());
                    }
                    postDic[postName].Add(postObject);
                }
            }


            // Must run before UpdateData, because RefreshRootItem lists PostList.
            AnalyzePosts(postDic);


            // AccumulateDataByLevel appends into any list it finds, so both collections are
            // emptied first; otherwise a second SetData would mix in the previous call's objects
            // and levels.
            SchemaObjects.Clear();
            _levels.Clear();
            AccumulateDataByLevel(areaContours, SchemaObjects);       
            UpdateData();
        }

        internal void CreateModel()
        {
            // BuildModel runs before the clearing below, so the builder still sees SchemaObjects
            // and Levels; after this method GetFloorNumber returns -1 until SetData runs again.
            _schemaBuilder = new SchemaModelBuilder(this);              
            _schemaBuilder.BuildModel();

            _levels.Clear();
            SchemaObjects.Clear();
        }

        internal void DrawModel()
        {         
            try
            {
                // The message is shown when CreateModel has not run yet.
                if (_schemaBuilder == null)
                {
                    CwPlatform.ResolveNotNull<IMessageBox>().Show(ScsAddinLocalizationDictionary.НебходимоОбновитьСтруктурнуюСхемуПроекта.GetLocalizedString<ScsAddinLocalizationDictionary>());                   
                    return;
                }
                _schemaBuilder.DrawModel();

                _acadArxService.zoomAll();
            }
            finally
            {
                // Runs on the early return and on exceptions too, so the command is always ended.
                _acadServicesLinkService.CommandEnded();
            }
        }

        private void UpdateData()
        {            
            RefreshRootItem();
            AddEquipment();
        }

        internal void RefreshRootItem()
        {
            // A new root replaces the old tree on every call; with no posts, the root gets no
            // posts child.
            BuildingItem = new ItemComposite {Text = string.Format(WireCommonLocalizationDictionary.Подъезд.GetLocalizedString<WireCommonLocalizationDictionary>(), BuildingIndex)};
            if (PostList.Count == 0)
            {
                return;
            }
            var postsItem = new ItemComposite { Text = ScsAddinLocalizationDictionary.Стояки.GetLocalizedString<ScsAddinLocalizationDictionary>() };
            // PostList is sorted in place, so the child order follows the Post comparison.
            CollectionUtills.InsertionSort(PostList);
            foreach (var post in PostList)
            {
                postsItem.Children.Add(post);
            }
            BuildingItem.Children.Add(postsItem);
        }

        internal ItemComposite BuildingItem { get; set; }

        private readonly List<LevelWrp> _levels = new List<LevelWrp>();

        internal List<Post> PostList { get; set; } = new List<Post>();

        private void AddEquipment()
        {
            var objectByLevel = SchemaObjects;
            var equipmentItem = new ItemComposite { Text = WireCommonLocalizationDictionary.Оборудование.GetLocalizedString<WireCommonLocalizationDictionary>() };

            // SchemaObjects is a SortedDictionary, so levels are created in ascending floor order.
            foreach (var pair in objectByLevel)
            {
                var level = CreateLevel(pair.Key, pair.Value);
                equipmentItem.Children.Add(level);
                _levels.Add(level);
            }
            // With no grouped objects no equipment node is added, and _levels stays empty.
            if (equipmentItem.Children.Count == 0)
            {
                return;
            }
            BuildingItem.Children.Add(equipmentItem);
            // Keeps _levels ascending by Level; GetFloorNumber returns the first level that
            // matches.
            CollectionUtills.InsertionSort(_levels, (l1, l2) => l1.Level.CompareTo(l2.Level));
        }

        // Maps a floor number to the distinct objects found on that floor, with keys kept
        // ascending.
        internal IDictionary<int, List<IAcadObject>> SchemaObjects { get; } = new SortedDictionary<int, List<IAcadObject>>();

        public SchemaBuildingSettings()
        {
            _acadArxService = CwPlatform.ResolveNotNull<IAcadArxService>();
            _acadServicesLinkService = CwPlatform.ResolveNotNull<IAcadWoLinker>();         
        }

        internal IList<LevelWrp> Levels
        {
            get { return _levels; }
        }

        // The level wrapper gets its objects through SetData right after construction.
        private LevelWrp CreateLevel(int levelNumber, List<IAcadObject> list)
        {
            var wrp = new LevelWrp(levelNumber);
            wrp.SetData(list);
            return wrp;        
        }        

        // Reconciles PostList with the posts found now: posts absent from postDic are dropped,
        // existing ones keep their numbers but take the objects found now, and only new names get
        // the next number.
        private void AnalyzePosts(IDictionary<string, List<IWcPostObject>> postDic)
        {
            var toRemove = new List<Post>();
            foreach (var post in PostList)
            {
                if (!postDic.ContainsKey(post.PostName))
                {
                    toRemove.Add(post);
                }
            }
            // Removal happens in a second loop because removing from PostList while enumerating it
            // throws InvalidOperationException.
            foreach (var post in toRemove)
            {
                PostList.Remove(post);
            }

            foreach (var pair in postDic)
            {
                Post existing = null;                
                foreach (var post in PostList)
                {
                    if (post.PostName == pair.Key)
                    {
                        existing = post;
                        break;
                    }
                }
                if (existing != null)
                {
                    // The post keeps its number and takes the objects found now.
                    PostList[PostList.IndexOf(existing)] = new Post(pair.Key, existing.PostNumber, BuildingIndex, pair.Value);
                    continue;
                }
                AddNewPost(pair);
            }
        }

        // With an empty list the post gets number 1. Otherwise it gets the number of the post that
        // sorts last plus one, so a last post numbered 3 gives 4.
        private void AddNewPost(KeyValuePair<string, List<IWcPostObject>> pair)
        {
            int postNumber = 1;
            if (PostList.Count == 0)
            {
                PostList.Add(new Post(pair.Key, postNumber,BuildingIndex, pair.Value));
                return;
            }

            CollectionUtills.InsertionSort(PostList);
            var lastPost = PostList[PostList.Count - 1];
            PostList.Add(new Post(pair.Key, lastPost.PostNumber + 1, BuildingIndex, pair.Value));
            // Sorts again so the list stays ordered after the append.
            CollectionUtills.InsertionSort(PostList);
        }

        // Contours that give no floor are skipped. Room and floor contours nested in AreaObjects
        // are left out. An object that appears in two contours on the same floor is stored once:
        // two floor-2 contours that both hold X give floor 2 the list [X].
        private void AccumulateDataByLevel(List<IAreaContour> contours, IDictionary<int, List<IAcadObject>> dataByLevel)
        {
            foreach (var contour in contours)
            {           
                int level;
                if (!TryGetLevel(contour, out level))
                {
                    continue;
                }                
                
                var list = new List<IAcadObject>();              
                foreach (var acadObject in contour.AreaObjects)
                {
                    var ignoreObject = acadObject is RoomContour || acadObject is ScsFloorContour;
                    if (ignoreObject)
                    {
                        continue;
                    }
                    // The explicit cast throws InvalidCastException for an area object that is not
                    // an IAcadObject.
                    list.Add((IAcadObject)acadObject);                                
                }

                // A contour left with no objects adds no key, so empty floors never become levels.
                if (list.Count == 0)
                {
                    continue;
                }

                if (!dataByLevel.ContainsKey(level))
                {
                    dataByLevel.Add(level, new List<IAcadObject>());
                }            

                var myObjects = dataByLevel[level];
                
                foreach (var acadObject in list)
                {
                    // List.Contains is a linear search, so merging costs grows with the square of
                    // the objects per floor.
                    if (!myObjects.Contains(acadObject))
                    {
                        myObjects.Add(acadObject);
                    }                
                }                
            }
        }

        // ScsFloorContour is tested before RoomContour. Any other contour type yields false with
        // level 0, and its objects are skipped.
        private static  bool TryGetLevel([NotNull] IAreaContour contour, out int level)
        {
            var floorContour = contour as ScsFloorContour;
            if (floorContour != null)
            {
                level = floorContour.RoomFloor;
                return true;
            }

            var roomContour = contour as RoomContour;
            if (roomContour != null)
            {
                level = roomContour.RoomFloor;
                return true;
            }
            level = 0;
            return false;
        }        

        public int BuildingIndex { get; set; }        

        // Returns the whole Post, not its number; the first post in PostList that contains the
        // object wins.
        internal Post GetPostNumber(IWcPostObject postObject)
        {      
            foreach (var post in PostList)
            {
                if (post.Contain(postObject))
                {
                    return post;
                }
            }
            // A post object missing from every post stops generation with a plain Exception
            // carrying a localized schema-error message.
            throw new Exception(ScsAddinLocalizationDictionary.ОшибкаГенерацииСхемы.GetLocalizedString<ScsAddinLocalizationDictionary>());
        }

        // Returns -1 for objects that are not IAcadObject and for owner nodes found in no level.
        // Otherwise it returns the first matching level's number.
        internal int GetFloorNumber(object obj)
        {
            var cacadObject = obj as IAcadObject;
            if (cacadObject == null)
            {
                return -1;
            }
            var node = cacadObject.MainAcadNodeOwner;
            foreach (var level in  Levels)
            {
                if (level.ContainsInLevel(node))
                {
                     return level.Level;
                }
            }
            return -1;
        }

        // A plain flag; nothing in this class sets or reads it.
        public bool IsDirty { get; set; }

        // Returns an empty string rather than the type name.
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
