/*
 * Builds the box connection report by loading the whole net, taking every node that is an IOpsBox,
 * and grouping those boxes by the building and floor of their room contour. Boxes without a room
 * contour are kept apart and listed after all the grouped boxes. Each box is turned into rows by
 * the bus box path or the star box path. Both paths read bus nets from one cache keyed by slot
 * socket, and that cache lives for a single GetRecords call. DoImpl then renders the rows through
 * a DocBuilder with the report pattern and stores the result on the document.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Db;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.OPS.Reports;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.AddIn.Reports.BoxConnection;

/// <summary>
/// Report command that regenerates the box connection report document each time DoImpl runs.
/// </summary>
internal sealed class OpsBoxConnectionUpdateCmd : DocReportCommand<OpsBoxConnectionReport>
{
    /// <summary>
    /// Builds the bus net for a slot socket on first request; GetBusNet caches the result.
    /// </summary>
    private readonly IOpsBusBuilder _opsBusBuilder;
    /// <summary>
    /// Creates the net that LoadData loads and scans for boxes.
    /// </summary>
    private readonly IAcadNetFactory _netFactory;

    public OpsBoxConnectionUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IOpsBusBuilder opsBusBuilder, IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        // Both dependencies are checked before assignment, so a null throws here rather than at
        // first use; the remaining arguments go to the base class.
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(opsBusBuilder, nameof(opsBusBuilder));
        _opsBusBuilder = opsBusBuilder;
        _netFactory = netFactory;
    }


    /// <summary>
    /// Collects the records and the pattern first, then replaces DocumentObject.Report and only
    /// afterwards calls OnChange, so change listeners see the new report.
    /// </summary>
    public override void DoImpl()
    {
        List<OpsBoxConnectionRecord> records = GetRecords();
        string pattern = GetPattern();
        var docBuilder = new DocBuilder(null);

        DocumentObject.Report = docBuilder.BuildDocument(records, pattern, DocumentTypeName);
        DocumentObject.OnChange();
    }

    /// <summary>
    /// Produces heading rows and data rows in order. For building 1, floor 2 with boxes A and B,
    /// and floor 3 with box C, the output is: a building/floor heading, A's title row, A's rows,
    /// B's title row, B's rows, a floor 3 heading, C's title row, C's rows. A box that yields no
    /// rows adds nothing and does not use up a heading.
    /// </summary>
    private List<OpsBoxConnectionRecord> GetRecords()
    {
        var unusedBoxes = new List<IOpsBox>();
        var boxDic = new SortedDictionary<int, SortedDictionary<int, List<IOpsBox>>>();
        LoadData(unusedBoxes, boxDic);

        var records = new List<OpsBoxConnectionRecord>();
        // Shared across every box in this pass, so a socket served by several boxes has its bus
        // net built only once.
        var busNets = new Dictionary<IOpsSlotSocket, IOpsBusNet>();

        foreach (KeyValuePair<int, SortedDictionary<int, List<IOpsBox>>> buildingItem in boxDic)
        {
            bool firstBuildingRecord = true;
            foreach (KeyValuePair<int, List<IOpsBox>> floorItem in buildingItem.Value)
            {
                bool firstFloorRecord = true;
                foreach (IOpsBox box in floorItem.Value)
                {
                    List<OpsBoxConnectionRecord> floorRecords = GetRecordsFromBox(box, busNets);
                    if (floorRecords.Count == 0)
                    {
                        continue;
                    }

                    // The first box of a building gets one combined building-and-floor heading, so
                    // this branch also clears firstFloorRecord to avoid a second floor heading.
                    if (firstBuildingRecord)
                    {
                        string buildingTitle =
                            string.Format(OpsAddinLocalizationDictionary.Здание_0__Этаж_1_.GetLocalizedString(),
                                buildingItem.Key, floorItem.Key);
                        records.Add(new OpsBoxConnectionRecord {From = buildingTitle});

                        firstBuildingRecord = false;
                        firstFloorRecord = false;
                    }

                    if (firstFloorRecord)
                    {
                        string floorTitle = string.Format(
                            ObjectLibCoreLocalizationDictionary.Etaj_0.GetLocalizedString(),
                            floorItem.Key);
                        records.Add(new OpsBoxConnectionRecord { From = floorTitle });

                        firstFloorRecord = false;
                    }

                    records.Add(new OpsBoxConnectionRecord { From = box.TitleName });
                    records.AddRange(floorRecords);
                }
            }
        }

        if (unusedBoxes.Count == 0)
        {
            return records;
        }

        // Unlike floor headings, the no-floor heading is added again above each box in this list
        // that has rows.
        foreach (IOpsBox box in unusedBoxes)
        {
            List<OpsBoxConnectionRecord> floorRecords = GetRecordsFromBox(box, busNets);
            if (floorRecords.Count == 0)
            {
                continue;
            }

            records.Add(new OpsBoxConnectionRecord
                { From = WireCommonLocalizationDictionary.ЗоныБезУстановленногоЭтажа.GetLocalizedString() });
            records.Add(new OpsBoxConnectionRecord
            {
                From = box.TitleName
            });
            records.AddRange(floorRecords);
        }

        return records;
    }

    /// <summary>
    /// Fills unusedBoxes with boxes that have no RoomContour and fills dic as building index, then
    /// floor, then a list of boxes. The nested sorted dictionaries make GetRecords walk buildings
    /// and floors in ascending key order, while boxes on a floor keep the order in which net.Nodes
    /// produced them.
    /// </summary>
    private void LoadData(ICollection<IOpsBox> unusedBoxes,
        IDictionary<int, SortedDictionary<int, List<IOpsBox>>> dic)
    {
        var boxes = new List<IOpsBox>();

        IAcadNet net = _netFactory.NewNet();
        net.Load(null);
        // The Dijkstra algorithm is initialized after loading and before the nodes are enumerated.
        net.DijkstraAlgorithm.Initialize();
        foreach (INode node in net.Nodes)
        {
            if (node is IOpsBox box)
            {
                boxes.Add(box);
            }
        }

        foreach (IOpsBox box in boxes)
        {
            RoomContour? roomContour = box.GetContour<RoomContour>();
            if (roomContour == null)
            {
                unusedBoxes.Add(box);
                continue;
            }


            // Creates the inner floor dictionary the first time a building index appears.
            if (!dic.TryGetValue(roomContour.BuildingIndex, out SortedDictionary<int, List<IOpsBox>>? floorDic))
            {
                floorDic = new SortedDictionary<int, List<IOpsBox>>();
                dic.Add(roomContour.BuildingIndex, floorDic);
            }

            if (!floorDic.TryGetValue(roomContour.RoomFloor, out List<IOpsBox>? list))
            {
                list = new List<IOpsBox>();
                floorDic.Add(roomContour.RoomFloor, list);
            }

            list.Add(box);
        }
    }

    /// <summary>
    /// The bus box check comes first, so an object implementing both interfaces takes the bus path.
    /// Any other box type returns an empty list, which GetRecords treats as a box to skip.
    /// </summary>
    private List<OpsBoxConnectionRecord> GetRecordsFromBox(IOpsBox box,
        IDictionary<IOpsSlotSocket, IOpsBusNet> busNets)
    {
        if (box is IOpsBusBox busBox)
        {
            return GetRecordsFromBox(busBox, busNets);
        }

        if (box is IOpsStarBox starBox)
        {
            return GetRecordsFromBox(starBox, busNets);
        }

        return new List<OpsBoxConnectionRecord>();
    }

    /// <summary>
    /// For each slot socket hub under the star box whose referenced object is an IOpsSlotSocket,
    /// gets that socket's bus net and adds one row per root segment that touches this box. Hubs
    /// referencing anything else are skipped.
    /// </summary>
    private List<OpsBoxConnectionRecord> GetRecordsFromBox(IOpsStarBox starBox,
        IDictionary<IOpsSlotSocket, IOpsBusNet> busNets)
    {
        var records = new List<OpsBoxConnectionRecord>();

        foreach (IOpsStarBoxSlotSocketHub hub in starBox.GetChildren<IOpsStarBoxSlotSocketHub>())
        {
            IAcadObject refObject = hub.SlotSocket.RefObject;
            if (refObject is not IOpsSlotSocket socket)
            {
                continue;
            }

            IOpsBusNet busNet = GetBusNet(socket, busNets);
            IEnumerable<OpsBoxConnectionRecord> boxRecords =
                GetBoxItems(starBox, busNet)
                    .Select(item => GetBoxRecords(starBox, socket, item));

            records.AddRange(boxRecords);
        }

        return records;
    }

    /// <summary>
    /// Star box rows use Marking for the box and train names; bus box rows in GetRecordsFromTrain
    /// use TitleName instead.
    /// </summary>
    private OpsBoxConnectionRecord GetBoxRecords([NotNull] ILabeledObject box,
        [NotNull] ILabeledObject socket,
        [NotNull] TrainBoxItem item)
    {
        return new OpsBoxConnectionRecord
        {
            BoxName = box.Marking,
            Train = socket.Marking,
            From = GetMarkingName(item.PrevObject),
            To = GetMarkingName(item.NextObject),
            Contacts = GetBoxItemContacts(item)
        };
    }

    /// <summary>
    /// Returns "-" when the item has no hub contacts or no segment. A return segment reports
    /// ReturnContacts; any other segment reports Contacts.
    /// </summary>
    private string GetBoxItemContacts(TrainBoxItem item)
    {
        IOpsBoxHubContacts? hubContacts = item.HubContacts;
        if (hubContacts == null || item.BusSegmentItem == null)
        {
            return "-";
        }

        if (!item.BusSegmentItem.ReturnSegment)
        {
            return hubContacts.Contacts;
        }

        return hubContacts.ReturnContacts;
    }

    /// <summary>
    /// Returns "X" for a missing point or main object. Otherwise it returns the Marking of a
    /// labeled object, falling back to TitleName when the object is not labeled or its Marking is
    /// null.
    /// </summary>
    private string GetMarkingName([CanBeNull] IPointItem item)
    {
        if (item?.MainObject == null)
        {
            return "X";
        }

        return (item.MainObject as ILabeledObject)?.Marking ?? item.MainObject.TitleName;
    }


    /// <summary>
    /// Only the segments listed directly on the bus net's root item are examined; each one that
    /// touches the box contributes at most one item.
    /// </summary>
    private IReadOnlyList<TrainBoxItem> GetBoxItems(IOpsStarBox box, IOpsBusNet busNet)
    {
        var list = new List<TrainBoxItem>();

        foreach (BusSegmentItem segment in busNet.RootItem.BusSegments)
        {
            TrainBoxItem? item = GetBoxItems(box, segment);
            if (item != null)
            {
                list.Add(item);
            }
        }

        return list;
    }

    /// <summary>
    /// A segment matches when the parent device of either endpoint's main object is this box. The
    /// from side is tested first, so when both ends belong to the box, the hub contacts are taken
    /// from the from point. Segments with a missing endpoint or main object are ignored.
    /// </summary>
    private TrainBoxItem? GetBoxItems(IOpsStarBox box, BusSegmentItem segmentItem)
    {
        var fromPoint = segmentItem.FromPoint as IPointItem;
        var toPoint = segmentItem.ToPoint as IPointItem;

        if (fromPoint?.MainObject == null || toPoint?.MainObject == null)
        {
            return null;
        }

        if (fromPoint.MainObject.GetParent<IOpsDevice>() == box)
        {
            return new TrainBoxItem
            {
                PrevObject = fromPoint,
                NextObject = toPoint,
                BusSegmentItem = segmentItem,
                HubContacts = fromPoint.MainObject as IOpsBoxHubContacts
            };
        }

        if (toPoint.MainObject.GetParent<IOpsDevice>() == box)
        {
            return new TrainBoxItem
            {
                PrevObject = fromPoint,
                NextObject = toPoint,
                BusSegmentItem = segmentItem,
                HubContacts = toPoint.MainObject as IOpsBoxHubContacts
            };
        }

        return null;
    }

    /// <summary>
    /// Carrier shared by both paths. The bus path fills PrevObject, BoxObject and NextObject, while
    /// the star path fills PrevObject, NextObject, BusSegmentItem and HubContacts.
    /// </summary>
    private sealed class TrainBoxItem
    {
        public IPointItem PrevObject { get; set; } = null!;

        public IBoxPointItem BoxObject { get; set; } = null!;

        public IPointItem NextObject { get; set; } = null!;

        public BusSegmentItem? BusSegmentItem { get; set; }

        public IOpsBoxHubContacts? HubContacts { get; set; }
    }

    /// <summary>
    /// Produces rows for every socket the bus box serves, walking the children of each socket's bus
    /// net root item.
    /// </summary>
    private List<OpsBoxConnectionRecord> GetRecordsFromBox(IOpsBusBox busBox,
        IDictionary<IOpsSlotSocket, IOpsBusNet> busNets)
    {
        var records = new List<OpsBoxConnectionRecord>();

        foreach (IOpsSlotSocket socket in busBox.GetServeSocketList())
        {
            IOpsBusNet busNet = GetBusNet(socket, busNets);
            records.AddRange(GetRecordsFromTrain(busNet.RootItem, busBox, socket));
        }

        return records;
    }

    /// <summary>
    /// Looks up the cache first and calls the builder only on a miss, storing the result so later
    /// boxes reuse it.
    /// </summary>
    private IOpsBusNet GetBusNet(IOpsSlotSocket slotSocket, IDictionary<IOpsSlotSocket, IOpsBusNet> busNets)
    {
        if (!busNets.TryGetValue(slotSocket, out IOpsBusNet? busNet))
        {
            busNet = _opsBusBuilder.Build(slotSocket, true);
            busNets.Add(slotSocket, busNet);
        }

        return busNet;
    }

    /// <summary>
    /// Lazily yields one row per item from GetItems. The null-forgiving operators rely on
    /// PrevObject and NextObject having a main object.
    /// </summary>
    private IEnumerable<OpsBoxConnectionRecord> GetRecordsFromTrain(IPointItem rootItem, IOpsBusBox busBox,
        IAcadObject socket)
    {
        foreach (TrainBoxItem item in GetItems(rootItem, busBox))
        {
            var record = new OpsBoxConnectionRecord
            {
                BoxName = busBox.TitleName,
                Train = socket.TitleName,
                From = item.PrevObject.MainObject!.TitleName,
                To = item.NextObject.MainObject!.TitleName,
                Contacts = GetContacts(item)
            };
            yield return record;
        }
    }

    /// <summary>
    /// With a next contact group, the result holds only contact numbers that appear in both groups.
    /// Without one, it holds every number in the first group. Duplicates are dropped in both cases;
    /// for example, first {1, 2, 3} and next {2, 3, 4} give "2, 3".
    /// </summary>
    private string GetContacts(TrainBoxItem trainBoxItem)
    {
        List<IOpsBoxContact> firstTrainContacts = trainBoxItem.BoxObject.ContactGroup.GetContacts();
        List<IOpsBoxContact>? secondTrainContacts = null;
        if (trainBoxItem.BoxObject.NextContactGroup != null)
        {
            secondTrainContacts = trainBoxItem.BoxObject.NextContactGroup.GetContacts();
        }


        if (secondTrainContacts != null)
        {
            var contacts = new List<int>();

            foreach (IOpsBoxContact contact in firstTrainContacts)
            {
                foreach (int contactItem in contact.GetContacts())
                {
                    foreach (IOpsBoxContact nextContact in secondTrainContacts)
                    {
                        if (nextContact.GetContacts().Contains(contactItem) && !contacts.Contains(contactItem))
                        {
                            contacts.Add(contactItem);
                        }
                    }
                }
            }

            return GetContactsString(contacts);
        }

        var list = new List<int>();
        foreach (IOpsBoxContact contact in firstTrainContacts)
        {
            foreach (int contactItem in contact.GetContacts())
            {
                if (!list.Contains(contactItem))
                {
                    list.Add(contactItem);
                }
            }
        }

        return GetContactsString(list);
    }
    
    /// <summary>
    /// Reorders the list in place with CollectionUtills.InsertionSort, then joins it with ", ". For
    /// example, 1, 2, 3 becomes "1, 2, 3", and an empty list gives an empty string.
    /// </summary>
    private static string GetContactsString(IList<int> list)
    {
        CollectionUtills.InsertionSort(list);
        var sb = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            if (i != 0)
            {
                sb.Append(", ");
            }

            sb.Append(list[i]);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Walks the root's children starting after the first box point of this bus box. Each box point
    /// in a run is paired with the last point before the run and with the child that follows it.
    /// For children [D1, B1, B2, D2, B3, D3], where the B items belong to busBox, the yields are
    /// (D1, B1, B2), (D1, B2, D2) and (D2, B3, D3). A box point that is the last child yields
    /// nothing.
    /// </summary>
    private IEnumerable<TrainBoxItem> GetItems(IPointItem rootItem, IOpsBusBox busBox)
    {
        IBoxPointItem? firstElement = GetFirstElement(rootItem, busBox, out int firstIndex, out IPointItem prevItem);
        if (firstElement == null)
        {
            yield break;
        }


        for (int i = firstIndex + 1; i < rootItem.Children.Count; i++)
        {
            if (rootItem.Children[i] is not IPointItem nextItem)
            {
                continue;
            }

            // Is null while outside a run of this box's points, so nothing is yielded until the
            // next box point of this box starts a new run.
            if (firstElement != null)
            {
                yield return new TrainBoxItem
                {
                    PrevObject = prevItem,
                    BoxObject = firstElement,
                    NextObject = nextItem
                };
            }

            if (nextItem is IBoxPointItem nextBoxPoint && nextBoxPoint.BusBox == busBox)
            {
                firstElement = nextBoxPoint;
            }
            else
            {
                firstElement = null;
                // Only a child that is not this box's point moves the previous point forward, so
                // every item in a run shares the point that came before the run.
                prevItem = nextItem;
            }
        }
    }

    /// <summary>
    /// Returns the first child that is a box point of busBox, together with its index and the last
    /// IPointItem seen before it, or rootItem when there is none. Returns null with index -1 when
    /// no such child exists.
    /// </summary>
    private IBoxPointItem? GetFirstElement(IPointItem rootItem, IOpsBusBox busBox, out int index, out IPointItem prevItem)
    {
        prevItem = rootItem;
        index = -1;

        for (int i = 0; i < rootItem.Children.Count; i++)
        {
            if (rootItem.Children[i] is IPointItem pointItem)
            {
                if (pointItem is IBoxPointItem boxPointItem && boxPointItem.BusBox == busBox)
                {
                    index = i;
                    return boxPointItem;
                }

                prevItem = pointItem;
            }
        }

        return null;
    }
}
