using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;

namespace Prisarix.CAE.Report.Specification.BuildingModel
{
    /// <summary>
    /// 사양서에서 건물(빌딩) 및 층(플로어) 객체를 관리하는 클래스
     /// </summary>
    public sealed class SpecificationBuilding<T> : SpecificationBuilding
        where T : SpecificationFloor, new()
     {
        /// <summary>
        /// 건물의 ID <para/> The ID of the building.
        /// </summary>
        public int BuildingId { get; set; }

        public List<Model.BoM.IDbSpecificationObject> SpecObjects { get; private set; } = [];

        public SortedDictionary<int, T> FloorList { get; } = [];

        /// <summary>
        /// floorId에 해당하는 층을 반환한다. 없으면 새로 만들어 FloorList에 추가한다.
        /// </summary>
        /// <param name="floorId">층의 ID</param>
        public T GetFloor(int floorId)
        {
            // Floors are created lazily and cached by id, so repeated calls with one id return the
            // same instance.
            if (FloorList.TryGetValue(floorId, out var foundedSpecificationFloor))
            {
                return foundedSpecificationFloor;
            }

            // A new floor inherits the building id at creation time; changing BuildingId later
            // does not update floors already made.
            var floor = new T
            {
                BuildingId = BuildingId,
                FloorId    = floorId
            };

            FloorList.Add(floorId, floor);

            return floor;
        }

        /// <summary>
        /// 각 층의 사양서 객체를 수집하여 SpecObjects에 모으고 정렬한다.
        /// </summary>
        public void CollectSpecData()
         {
            // The list is replaced, not appended to, so calling this again does not duplicate
            // objects from an earlier run.
            SpecObjects = [];
             foreach (var floor in FloorList.Values)
             {
                 // Each floor must collect its own data before its SpecObjects is read.
                 floor.CollectSpecData();
                 SpecObjects.AddRange(floor.SpecObjects);
             }

             // Floors come in ascending id order from the sorted dictionary; the list is then
             // sorted as a whole.
             CollectionUtills.InsertionSortOfDifferentTypes(SpecObjects);
         }

        /// <summary>
        /// Building 객체에 포함된 플로어들. <para/> Floors contained in the Building.
        /// </summary>
        public override IReadOnlyList<SpecificationFloor> Floors => FloorList.Values.ToList();
    }

    public readonly record struct CatalogRecordCount(IDbObject Record, int Count);

    /// <summary>
    /// 사양서에서 건물(빌딩) 객체를 관리하는 추상 클래스
    /// </summary>
    public abstract class SpecificationBuilding
     {
        /// <summary>
        /// 건물에 포함된 층 목록
        /// </summary>
        public abstract IReadOnlyList<SpecificationFloor> Floors { get; }
    }
    
    /// <summary>
    /// 층(플로어)의 사양서 데이터를 관리하는 추상 클래스
    /// </summary>
    public abstract class SpecificationFloor 
    {
        private readonly List<SpecificationRoom> _floorRooms = [];

       
        protected SpecificationFloor()
        {
            // Floors start as known; a caller sets this flag for objects with no building or
            // floor.
            IsUnknownFloor = false;
        }

        /// <summary>
        /// 층의 사양서 객체를 수집한다.
        /// </summary>
        abstract public void CollectSpecData();

        public abstract EmptySpecificationRoom EmptyRoom { get; }
       
        public abstract IReadOnlyList<IAreaObject> FloorObjects { get; }

        /// <summary>
        /// 층의 윤곽(Contour)을 추가한다.
        /// </summary>
        public abstract void AddFlourContour(Acad.BuildingModel.IBuildingModelFloorContour contour);
        
        public abstract IReadOnlyList<Acad.BuildingModel.IBuildingModelFloorContour> Contours { get; }

        protected abstract SpecificationRoom CreateRoom(RoomContour roomContour);
        
        /// <summary>
        /// 전달받은 윤곽이 RoomContour이면 SpecificationRoom을 만들어 층의 Room 목록에 추가
        /// </summary>
        protected void AddAreaContour(IAreaContour areaContour)
        {
            Guard.ThrowIf.Argument.IsNull(areaContour);

            // Contours other than rooms are ignored, so only room contours produce rooms.
            if (areaContour is RoomContour roomContour)
            {
                _floorRooms.Add(CreateRoom(roomContour));
            }
        }

        public IReadOnlyList<SpecificationRoom> FloorRooms => _floorRooms;

        /// <summary>
        /// <see langword="true"/>, when the building and floor are unknown.
        /// </summary>         
         public bool IsUnknownFloor { get; set; }

        /// <summary>
        /// 건물의 ID <para/> The ID of the building.
        /// </summary>
        public int BuildingId { get; set; }

        /// <summary>
        /// 플로어의 ID <para/> The ID of the floor.
        /// </summary>
        public int FloorId { get; set; }

        /// <summary>
        /// 플로어의 이름 <para/> The name of the floor.
        /// </summary>
        virtual public string FloorName => FloorId.ToString();

        abstract public List<Model.BoM.IDbSpecificationObject> SpecObjects { get; } // 사양서 객체 <para/> Specification object

        /// <summary>
        /// Unknown floors show one fixed localized label instead of building and floor numbers.
        /// </summary>
        public override string ToString()=>
            IsUnknownFloor
                ? CaeProjectLocalizationDictionary.БезЗданияИЭтажа_.GetLocalizedString()
                : string.Format(CaeProjectLocalizationDictionary.Здание__0__Этаж_1_.GetLocalizedString(), BuildingId, FloorId);
    }

    public abstract class SpecificationRoom : ISpecificationRoom
    {
        public abstract IReadOnlyList<CAE.Model.BoM.IDbSpecificationObject> SpecObjects { get; }

        protected SpecificationRoom(RoomContour contour)
        {
            Guard.ThrowIf.Argument.IsNull(contour);

            RoomContour = contour;
        }

        protected RoomContour RoomContour { get; }

        /// <summary>
        /// 실의 이름 <para/> The name of the room.
        /// </summary>
        public string Name => RoomContour.RoomName;

        /// <summary>
        /// 실의 설명 <para/> Description of the room.
        /// </summary>
        public string Description => RoomContour.Description;

        /// <summary>
        /// 실의 ID
        /// </summary>
        public string Id => RoomContour.RoomIndexD.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Room에 속하지 않는 Object를 담는 Room<para/>
    /// </summary>
    public abstract class EmptySpecificationRoom : ISpecificationRoom
    {
        protected EmptySpecificationRoom(SpecificationFloor specificationFloor)
        {
            // The floor is stored before the null check; a null argument still throws before the
            // object is used.
            SpecificationFloor = specificationFloor;
            Guard.ThrowIf.Argument.IsNull(specificationFloor);
        }

        SpecificationFloor SpecificationFloor { get; }

        public abstract IReadOnlyList<CAE.Model.BoM.IDbSpecificationObject> SpecObjects { get; }

        /// <summary>
        /// Despite its name, HasRoomContour is true for objects with no room contour, so this keeps
        /// only objects outside every room.
        /// </summary>
        protected IReadOnlyList<IAreaObject> ObjectsWithNoRoom =>
                SpecificationFloor.FloorObjects.Where(HasRoomContour).ToList();

        bool HasRoomContour(IAreaObject areaObject) =>
            !areaObject.AreaContours.OfType<RoomContour>().Any();


        public string Name => "0";

        public string Description => "Вне помещений";

        /// <summary>
        /// Built from the floor id, e.g. floor 3 gives "EmptyRoom-3", so ids differ between floors
        /// of one building.
        /// </summary>
        public string Id => $"EmptyRoom-{SpecificationFloor.FloorId}";
    }

    /// <summary>
    /// The spec file extra equipment add and editing command 
    /// "Доп. оборудования"  <para/>
    /// </summary>
    public abstract class SpecAddExtraEqpCmd : DocReportCommand<CAE.Specification>
    {
        public static string PrjPath { get; set; } = string.Empty;
        
        protected SpecAddExtraEqpCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
        }

        protected abstract IDataSource GetActiveDataSource() ;

        public override bool Enabled => Supported;

        /// <summary>
        /// Редактирование .sxd файла дополнительного оборудования <para/>
        /// Editing an additional equipment .sxd file
        /// </summary>
        public override void DoImpl()
        {
            // Without a project path the command does nothing.
            if (string.IsNullOrEmpty(PrjPath)) return;

            // The project-folder .sxd file is used when it exists; otherwise the file beside the
            // document, e.g. "plan.dwg" becomes "plan.sxd".
            string sxdFilePath = SpecificationExtrasFile.FileOf(PrjPath, DocumentObject.Document.Path);
            var activeDataSource =  GetActiveDataSource();

            var addExtraEqpDlg = new Data.SpecExtraEquipment();
            
            addExtraEqpDlg.EditExtraEquipment(sxdFilePath, activeDataSource);
        }      
    }


    /// <summary>
     /// Группа записей спецификации с вложенными группами<para/>
     /// </summary>
     public sealed class SpecificationGroup
     {
         public SpecificationGroup(string name, ImmutableArray<CatalogRecordCount> records,
                                   ImmutableArray<SpecificationGroup> groups)
         {
             Guard.ThrowIf.Argument.IsNull(name);
             Name            = name;
             Records         = records;
             Groups          = groups;
         }

         public string                                 Name          { get; }
         public ImmutableArray<CatalogRecordCount>     Records       { get; }
         public ImmutableArray<SpecificationGroup>     Groups        { get; }

         /// <summary>
         /// Returns this group's records first, then each subgroup's records depth-first in order.
         /// </summary>
         public ImmutableArray<CatalogRecordCount> AllRecords()
         {
             var builder = ImmutableArray.CreateBuilder<CatalogRecordCount>();
             AddRecordsTo(builder);
             return builder.ToImmutable();
         }

         void AddRecordsTo(ImmutableArray<CatalogRecordCount>.Builder records)
         {
             records.AddRange(Records);
             foreach (var group in Groups)
             {
                 group.AddRecordsTo(records);
             }
         }
     }

     public sealed class SpecificationFileNames
     {
         readonly HashSet<string> _taken = new(StringComparer.OrdinalIgnoreCase);

         /// <summary>
         /// Names are assigned in depth-first pre-order, so a parent takes a name before its
         /// children and earlier nodes win clashes.
         /// </summary>
         public static ConstantDictionary<T, string> OfTree<T>(ImmutableArray<T> roots, Func<T, string> nameOf, Func<T, ImmutableArray<T>> childrenOf)
         {
             Guard.ThrowIf.Argument.IsNull(nameOf);
             Guard.ThrowIf.Argument.IsNull(childrenOf);

             var fileNames = new SpecificationFileNames();
             var names = ConstantDictionary.CreateBuilder<T, string>(0);
             Walk(roots);
             return names.MoveToConstant();

             void Walk(ImmutableArray<T> nodes)
             {
                 foreach (var node in nodes)
                 {
                     // A node met twice keeps its first name, but the second visit still reserves
                     // another name.
                     names.TryAdd(node, fileNames.Take(nameOf(node)));
                     Walk(childrenOf(node));
                 }
             }
         }

         public string Take(string groupName)
         {
             Guard.ThrowIf.Argument.IsNull(groupName);

             var candidate = Prisarix.Utils.IO.IO.GetValidFileName(groupName);
             if (string.IsNullOrWhiteSpace(candidate))
             {
                 // A name that is blank after cleaning becomes a number from the count of names
                 // taken, e.g. after two names it is "3"; that number may still get a suffix.
                 candidate = (_taken.Count + 1).ToString(CultureInfo.InvariantCulture);
             }

             var unique = candidate;
             // Matching ignores case, so "Pumps" after "pumps" becomes "Pumps (2)", then "Pumps
             // (3)".
             for (var suffix = 2; !_taken.Add(unique); suffix++)
             {
                 unique = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", candidate, suffix);
             }

             return unique;
         }

         public static string PathOf(string rootPath, string fileName)
         {
             Guard.ThrowIf.Argument.IsNull(rootPath);
             Guard.ThrowIf.Argument.IsNull(fileName);

             // The file is placed in the root file's folder with its extension, e.g. root
             // "C:\out\spec.xlsx" and "Pumps" give "C:\out\Pumps.xlsx".
             return Path.Combine(Path.GetDirectoryName(rootPath) ?? string.Empty,
                                 fileName + Path.GetExtension(rootPath));
         }
     }

     /// <summary>
     /// Файл дополнительного оборудования спецификации (.sxd). <para/>
     /// Если в каталоге проекта есть файл с именем документа и расширением .sxd, используется он,
     /// иначе - файл .sxd рядом с документом.
     /// </summary>
     public static class SpecificationExtrasFile
     {
         public const string Extension = ".sxd";

         public static string FileOf(string projectPath, string documentPath)
         {
             Guard.ThrowIf.Argument.IsNull(projectPath);
             Guard.ThrowIf.Argument.IsNull(documentPath);

             // A project path with no directory part combines with an empty folder, giving a
             // relative path.
             var projectDirectory = Path.GetDirectoryName(projectPath) ?? string.Empty;
             var candidate = Path.Combine(projectDirectory, Path.GetFileNameWithoutExtension(documentPath) + Extension);
             // When no project-folder file exists, the document's own folder is used even if that
             // file does not exist either.
             if (!File.Exists(candidate))
             {
                 return Path.ChangeExtension(documentPath, Extension);
             }
             
             return candidate;
         }
     }
}
