/*
 * Rebuilds the guard annunciator table. DoImpl loads a new net from the factory, lets
 * BuildingsEquipmentUtil group its objects into buildings, floors and rooms, flattens them into
 * one record list and passes that list with the pattern to DocBuilder. Within each list,
 * GetRecordsFromList keeps only IOpsGuardAnnunciator objects and merges those sharing a DbId and
 * master slot into one AnnConnectionData, which yields one row. Heading rows are plain records
 * that carry only a label and sit before the rows they head.
 */
using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Reports;
using Prisarix.OPS.Reports.GuardAnnuciatorReport;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.AddIn.Reports.GuardAnnunciatorReport
{
   /// <summary>
   /// Команда апдейта документа таблицы охранных оповещателей
   /// </summary>
   internal sealed class GuardAnnunciatorUpdateCmd : DocReportCommand<OpsGuardAnnuciatorReport>
   {
      /// <summary>
      /// Each GetRecords call asks this factory for a new net and loads it before any record is
      /// built.
      /// </summary>
      private readonly IAcadNetFactory _netFactory;

      /// <summary>
      /// Конструктор для инициализации команды апдейта документа таблицы охранных оповещателей
      /// </summary>
      /// <param name="caeApplication">Приложение CAE</param>
      /// <param name="messageBoxOutput">Диалог</param>
      /// <param name="docReportSettings">Настройки генерации документа</param>
      /// <param name="netFactory">Фабрика для создания объекта типа <see cref="IAcadNet"/></param>
      public GuardAnnunciatorUpdateCmd(ICaeApplication caeApplication,
                                       IMessageBox messageBoxOutput,
                                       IDocReportSettingsService docReportSettings,
                                       IAcadNetFactory netFactory)
         : base(caeApplication, messageBoxOutput, docReportSettings)
      {
         // A null factory fails at construction, before DoImpl could use it.
         Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");

         this._netFactory = netFactory;
      }

      /// <inheritdoc />
      public override void DoImpl()
      {
         List<GuardAnnunciatorReportRecord> records = this.GetRecords();

         string pattern = this.GetPattern();
         DocBuilder builder = new DocBuilder();
         // The report is replaced on every run; records reach the builder in the order GetRecords
         // produced them, headings included.
         this.DocumentObject.Report = builder.BuildDocument(records, pattern, this.DocumentTypeName);
         this.DocumentObject.OnChange();
      }

      #region Methods

      private List<GuardAnnunciatorReportRecord> GetRecords()
      {
         IAcadNet net = this._netFactory.NewNet();
         net.Load();

         BuildingsEquipmentUtil util = new BuildingsEquipmentUtil();
         util.BuildData(net);

         List<GuardAnnunciatorReportRecord> records = new List<GuardAnnunciatorReportRecord>();
         foreach (KeyValuePair<int, BuildingsEquipmentUtil.BuildingData> building in util.Buildings)
         {
            // Only the first floor of each building that is listed carries the building number in
            // its heading; later floors show the floor alone, e.g. "Building 1, floor 1" then
            // "Floor 2".
            bool isFirst = true;
            foreach (KeyValuePair<int, BuildingsEquipmentUtil.FloorData> floor in building.Value.Floors)
            {
               // Built for every floor, but discarded below when the floor produces no annunciator
               // rows.
               GuardAnnunciatorReportRecord groupRecord = new GuardAnnunciatorReportRecord();
               // The flag is cleared only when this floor's heading is added, so the first floor
               // with sounders shows the building number.
               if (isFirst)
               {
                  groupRecord.AnnunciatorLabel =
                     string.Format(OpsAddinLocalizationDictionary.Здание_0__Этаж_1_0.GetLocalizedString(),
                                   building.Key,
                                   floor.Key);
               }
               else
               {
                  groupRecord.AnnunciatorLabel =
                     string.Format(ObjectLibCoreLocalizationDictionary.Этаж_0.GetLocalizedString(),
                                   floor.Key);
               }

               List<GuardAnnunciatorReportRecord> annRecords = new List<GuardAnnunciatorReportRecord>();
               foreach (BuildingsEquipmentUtil.RoomData room in floor.Value.Rooms)
               {
                  // Grouping runs per room, so matching annunciators in two different rooms stay
                  // separate rows, each tagged with its own room contour.
                  annRecords.AddRange(this.GetRecordsFromList(room.RoomDevices, room.RoomContour));
               }

               // Floor objects outside any room are grouped together and get no room assigned.
               annRecords.AddRange(this.GetRecordsFromList(floor.Value.FloorObjects, null));
               // Example: a floor with two rooms holding one annunciator group each adds three
               // records, the heading first and then the two rows.
               if (annRecords.Count > 0)
               {
                  isFirst = false;
                  records.Add(groupRecord);
                  records.AddRange(annRecords);
               }
            }
         }

         // Objects outside any area contour come last under their own heading, added only if at
         // least one of them is an annunciator.
         List<GuardAnnunciatorReportRecord> withoutContourRecords =
            this.GetRecordsFromList(util.WithoutAreaContour, null);
         if (withoutContourRecords.Count > 0)
         {
            GuardAnnunciatorReportRecord notConnectedGroup = new GuardAnnunciatorReportRecord
                                                             {
                                                                AnnunciatorLabel =
                                                                   OpsAddinLocalizationDictionary.НеподключенноеОборудование
                                                                                                 .GetLocalizedString()
                                                             };
            records.Add(notConnectedGroup);
            records.AddRange(withoutContourRecords);
         }

         return records;
      }

      /// <summary>
      /// Returns one record per group. When room is null, record.Room keeps whatever value
      /// GetRecord left in it.
      /// </summary>
      private List<GuardAnnunciatorReportRecord> GetRecordsFromList(List<IAcadObject> devices, RoomContour room)
      {
         List<GuardAnnunciatorReportRecord> records = new List<GuardAnnunciatorReportRecord>();
         List<AnnConnectionData> connList = new List<AnnConnectionData>();
         // connList keeps first-seen order, so the rows follow the order of the devices list.
         foreach (IAcadObject dev in devices)
         {
            IOpsGuardAnnunciator ann = dev as IOpsGuardAnnunciator;
            if (ann == null)
            {
               // Other object types in the list produce no row.
               continue;
            }

            IOpsSlotSocket masterSlot = this.GetMasterSlot(ann);
            AnnConnectionData conn = this.FindConnection(ann, connList);
            if (conn != null)
            {
               conn.GuardAnnunciators.Add(ann);
            }
            else
            {
               // A new group starts with this annunciator; GetRecord later uses the first member
               // as the row's representative.
               connList.Add(new AnnConnectionData(ann, masterSlot));
            }
         }

         foreach (AnnConnectionData conn in connList)
         {
            GuardAnnunciatorReportRecord record = conn.GetRecord();
            if (room != null)
            {
               record.Room = room;
            }

            records.Add(record);
         }

         return records;
      }

      /// <summary>
      /// Linear search over the groups built so far. A match needs an equal DbId and the same
      /// master slot; == on an interface type compares references, and two annunciators without a
      /// master (both null) also match. Example: two entries with DbId 12 and the same master slot
      /// give one row with Count "2".
      /// </summary>
      private AnnConnectionData FindConnection(IAcadDbIdObject ann, List<AnnConnectionData> list)
      {
         foreach (AnnConnectionData conn in list)
         {
            if (ann.DbId == conn.DbId &&
                conn.MasterSlot == this.GetMasterSlot(ann))
            {
               return conn;
            }
         }

         return null;
      }

      /// <summary>
      /// Returns the Master of the first child slot socket whose Master is an IOpsSlotSocket, or
      /// null when no child has one. If several children have one, the enumeration order decides
      /// which is used.
      /// </summary>
      private IOpsSlotSocket GetMasterSlot(IAcadObject ann)
      {
         IEnumerable<IOpsSlotSocket> slots = ann.GetChildren<IOpsSlotSocket>();
         foreach (IOpsSlotSocket slot in slots)
         {
            IOpsSlotSocket master = slot.Master as IOpsSlotSocket;
            if (master != null)
            {
               return master;
            }
         }

         return null;
      }

      #endregion

      /// <summary>
      /// Класс для хранения информации о связи оповещателя и прибора
      /// </summary>
      private sealed class AnnConnectionData
      {
         /// <summary>
         /// Seeding the list with the first annunciator keeps GuardAnnunciators non-empty, which
         /// GetRecord needs when it reads index 0.
         /// </summary>
         public AnnConnectionData(IOpsGuardAnnunciator guardAnnunciator, IOpsSlotSocket masterSlot)
         {
            this.MasterSlot = masterSlot;
            this.DbId = guardAnnunciator.DbId;
            this.GuardAnnunciators.Add(guardAnnunciator);
         }

         public IOpsSlotSocket MasterSlot { get; }

         public int DbId { get; }

         public List<IOpsGuardAnnunciator> GuardAnnunciators { get; } = new List<IOpsGuardAnnunciator>();

         /// <summary>
         /// MasterDevice is set only when a master slot exists, and the as cast leaves it null when
         /// the slot's parent is not an IOpsDevice. Count is the member total as text.
         /// </summary>
         public GuardAnnunciatorReportRecord GetRecord()
         {
            GuardAnnunciatorReportRecord record = new GuardAnnunciatorReportRecord
                                                  {
                                                     AnnunciatorLabel = this.GetLabel(),
                                                     MasterSocket = this.MasterSlot,
                                                     GuardAnnunciator = this.GuardAnnunciators[0],
                                                     Count = this.GuardAnnunciators.Count.ToString()
                                                  };

            if (this.MasterSlot != null)
            {
               record.MasterDevice = this.MasterSlot.ParentObject as IOpsDevice;
            }

            return record;
         }

         #region Methods

         /// <summary>
         /// Example: members labelled "A1", empty and "A3" give "A1, -, A3". Each pass appends a
         /// non-empty piece, so a separator goes before every member except the first.
         /// </summary>
         private string GetLabel()
         {
            if (this.GuardAnnunciators.Count == 0)
            {
               return string.Empty;
            }

            string result = string.Empty;
            foreach (IOpsGuardAnnunciator ann in this.GuardAnnunciators)
            {
               if (!string.IsNullOrEmpty(result))
               {
                  result += ", ";
               }

               if (string.IsNullOrEmpty(ann.Label))
               {
                  result += "-";
               }
               else
               {
                  result += ann.Label;
               }
            }

            return result;
         }

         #endregion
      }
   }
}
