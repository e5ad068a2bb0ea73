/*
 * Models a room outline as a master contour: its CurvePnts give area and perimeter, converted from
 * drawing units by dividing by 1000 (squared for area) and rounded to two decimals. Building and
 * floor values are read from the enclosing IBuildingModelFloorContour found by GetContour, with
 * fixed fallbacks when there is none. Attached objects live in SlaveList; IPort.AddSlave admits
 * only parentless IRoomSlave items, and SortRoomSlaves reorders the list before saving. For the
 * building model, the outline is extruded from zero to RoomHeightMm as line view parts, and
 * GenerateModelObjects wraps the 3D view in one RoomElementModel on the contour's layer.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.RoomsAndFloors
{
    using System;
    using Prisarix.Utils;
    using Prisarix.Acad;
    using System.Collections.Generic;
    using Prisarix.Acad.BuildingModel;
    using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
    using Prisarix.Acad.Localization;
    using Prisarix.CAE.Localization;
    using Prisarix.Platform.Localization;
    using Prisarix.Reflection;
    using Prisarix.Studio;
    using Prisarix.Utils.Point3d;
    using Prisarix.Studio.Utils;
    using Images = Prisarix.CAE.Images;

    [UgoType(110, Text = CaeProjectLocalizationDictionary.КонтурПомещения, Version = 5, IsVisibleInUgoEditor = false, IsShowInPropPage = true)]
    [NoteTable(Text = CaeProjectLocalizationDictionary.КонтурПомещения)]
    [IfcNotMappableObject]
    [CategoryOrders(
        PlatformLocalizationDictionary.Common, 1,
        PlatformLocalizationDictionary.Bounding, 2,
        CaeProjectLocalizationDictionary.ЗвуковыеХарактеристики, 3,
        CaeProjectLocalizationDictionary.ЗКСПС_Помещение, 4,
        CaeProjectLocalizationDictionary.ЗКСПС_Фальшпотолок, 5,
        CaeProjectLocalizationDictionary.ЗКСПС_Фальшпол, 6,
        CaeProjectLocalizationDictionary.ЗонаПротивопожарнойЗащиты, 7,
        CaeProjectLocalizationDictionary.EnvironmentCharacteristics, 8,
        CaeProjectLocalizationDictionary.СпринклерноеПожаротушение, 9,
        CadToolwareLocalizationDictionary.Output, 10,
        CaeProjectLocalizationDictionary.РабочееМесто, 11,
        CadToolwareLocalizationDictionary.Connecting, 12)]
    public class RoomContour : AcadContour, IComparable<RoomContour>, IBuildingModelObjectProvider, IPort, IPortArchitecture, INotConnectedInModel, IRoomContour, IObjectContainerContour, IBuildingModelContour
    {
        /// <summary>
        /// Holds the same value as the Version in the UgoType attribute above.
        /// </summary>
        public const int Version = 5;

        public RoomContour(IAcadNet net)
            : base(net)
        {
            // Each room contour starts as a master, so SortRoomSlaves, the IPort members and the
            // highlight info all work on its SlaveList.
            IsMaster = true;
        }

        #region Override functions

        protected override string GetTooltipString()
        {
            // Builds number, description and area lines; extension text is appended straight after
            // the area with no line break of its own.
            var sb = new System.Text.StringBuilder();
            sb.AppendFormat(CaeProjectLocalizationDictionary.НомерПомещения__0_.GetLocalizedString(), RoomName).AppendLine();
            sb.AppendFormat(CaeProjectLocalizationDictionary.НаименованиеПомещения__0_.GetLocalizedString(), RoomDescription).AppendLine();
            sb.AppendFormat(CaeProjectLocalizationDictionary.ПлощадьПомещения__0_М_2.GetLocalizedString(), RoomArea);
            sb.Append(GetExtensionsTooltipString());
            return sb.ToString();
        }

        #endregion

        #region Properties

        [Property(Text = CaeProjectLocalizationDictionary.RoomName, Category = PlatformLocalizationDictionary.Common)]
        [PropertyOrder(100)]
        [NoteField(Text = CaeProjectLocalizationDictionary.RoomName)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.RoomName)]
        public string RoomName
        {
            // The room name is stored as CircleText, so the two always read the same value.
            get { return CircleText; }
            set
            {
                CircleText = value;
                // TitleName is kept equal to the name because IPort.OutLabel returns it;
                // ContourName is notified as well since it concatenates the name.
                TitleName = value;
                NotifyPropertyChanged("RoomName");
                NotifyPropertyChanged("ContourName");
                OnObjectChanged();
            }
        }

        private string _roomDescription = string.Empty;

        [UgoProperty]
        [PropertyOrder(102)]
        [Property(Text = CaeProjectLocalizationDictionary.RoomDescription, Category = PlatformLocalizationDictionary.Common)]
        [NoteField(Text = CaeProjectLocalizationDictionary.RoomDescription)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.RoomDescription)]
        public string RoomDescription
        {
            get { return _roomDescription; }
            set
            {
                _roomDescription = value;
                // Only ContourName is notified here, because it is built from this value.
                NotifyPropertyChanged("ContourName");
            }
        }

        [PropertyOrder(106)]
        [UgoProperty]
        public string RoomCategory { get; set; } = string.Empty;

        [UgoProperty(DefValue = "")]
        public string UniqId { get; set; }

        [RoomExplField(Text = CaeProjectLocalizationDictionary.НаименованиеПомещения_default_НомерПомещения_)]
        public string RoomDescriptionEx
        {
            get
            {
                // Falls back to the room number when the description is null or empty; for
                // example, name "101" and description "" give "101".
                if (String.IsNullOrEmpty(RoomDescription))
                {
                    return RoomName;
                }
                else
                {
                    return RoomDescription;
                }
            }
        }

        [UgoProperty]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.НомерПомещенияВСписке)]
        [Property(Text = CaeProjectLocalizationDictionary.НомерПомещенияВСписке, Category = PlatformLocalizationDictionary.Common, Application = new[] { ApplicationTypeEnum.CAEModelEditor })]
        [PropertyOrder(101)]
        public double RoomIndexD
        {
            get;
            set;
        }

        [Property(Text = CaeProjectLocalizationDictionary.AreaInM2, Category = PlatformLocalizationDictionary.Common, ReadOnly = true)]
        [PropertyOrder(103)]
        [NoteField(Text = CaeProjectLocalizationDictionary.AreaInM2)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.Площадь)]
        public double RoomArea
        {
            get
            {
                // Area is divided by 1000 squared and rounded to two places; for example, an Area
                // of 12,345,678 gives 12.345678, shown as 12.35.
                var dMms = 1000.0d;
                return Math.Round(Area / (dMms * dMms), 2);
            }
        }

        [Property(Text = CaeProjectLocalizationDictionary.Периметр_м, Category = PlatformLocalizationDictionary.Common, ReadOnly = true)]
        [PropertyOrder(104)]
        [NoteField(Text = CaeProjectLocalizationDictionary.Периметр_м)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.Периметр)]
        public double RoomPerimeter
        {
            get
            {
                // Same scaling as RoomArea, applied once; a Perimeter of 14,000 gives 14.0.
                return Math.Round(Perimeter / 1000.0d, 2);
            }
        }

        public double Perimeter
        {
            get
            {
                // With fewer than two points there is no edge, so the result is 0.
                if (CurvePnts.Count < 2)
                {
                    return 0;
                }
                else
                {
                    // Starts from the closing edge (last point back to first), then adds every
                    // consecutive edge. For the square (0,0), (4000,0), (4000,3000), (0,3000) this
                    // is 3000 + 4000 + 3000 + 4000 = 14,000. With exactly two points, the single
                    // segment is counted twice.
                    double length = (CurvePnts[CurvePnts.Count - 1] - CurvePnts[0]).Length();
                    for (int i = 0; i < CurvePnts.Count - 1; i++)
                    {
                        length += (CurvePnts[i + 1] - CurvePnts[i]).Length();
                    }

                    return length;
                }
            }
        }

        [Property(Text = CaeProjectLocalizationDictionary.НомерЗдания, Category = PlatformLocalizationDictionary.Common, ReadOnly = true)]
        [PropertyOrder(105)]
        [NoteField(Text = CaeProjectLocalizationDictionary.НомерЗдания)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.НомерЗдания)]
        public int BuildingIndex
        {
            get
            {
                // The room's building and floor come from the floor contour that encloses it;
                // without one, this property returns -1.
                var contour = this.GetContour<IBuildingModelFloorContour>();

                if (contour != null)
                {
                    return contour.BuildingIndex;
                }

                return -1;
            }
        }
        [Property(Text = CaeProjectLocalizationDictionary.НомерЭтажа, Category = PlatformLocalizationDictionary.Common, ReadOnly = true)]
        [PropertyOrder(106)]
        [NoteField(Text = CaeProjectLocalizationDictionary.НомерЭтажа)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.НомерЭтажа)]
        public int RoomFloor
        {
            get
            {
                var contour = this.GetContour<IBuildingModelFloorContour>();

                if (contour != null)
                {
                    return contour.RoomFloor;
                }

                // Without an enclosing floor contour, the floor number is 0.
                return default(int);
            }
        }

        [NoteField(Text = CaeProjectLocalizationDictionary.НаименованиеЗдания)]
        public string BuildingDescription
        {
            get
            {
                var contour = this.GetContour<IBuildingModelFloorContour>();

                if (contour != null)
                {
                    return contour.BuildingDescription;
                }

                // "-" is shown when the room is not inside a floor contour; the two properties
                // below do the same.
                return "-";
            }
        }

        [NoteField(Text = CaeProjectLocalizationDictionary.НаименованиеЭтажа)]
        public string FloorDescription
        {
            get
            {
                var contour = this.GetContour<IBuildingModelFloorContour>();

                if (contour != null)
                {
                    return contour.FloorDescription;
                }

                return "-";
            }
        }

        [NoteField(Text = CaeProjectLocalizationDictionary.ВысотнаяОтметкаЭтажа_Мм)]
        public string FloorAbsolutHeight
        {
            get
            {
                var contour = this.GetContour<IBuildingModelFloorContour>();

                if (contour != null)
                {
                    // The floor's absolute height is passed through HeightFormatUtils so the note
                    // shows it as formatted text.
                    return HeightFormatUtils.GetFormatedAbsolutHeight(contour.FloorAbsolutHeight);
                }

                return "-";
            }
        }

        /// <summary>
        /// Backing field in millimetres for both height properties; a new room is 3000 tall.
        /// </summary>
        private double _roomHeight = 3000;
        [UgoProperty]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.ВысотаПомещения_М)]
        [Obsolete]
        public double RoomHeight
        {
            get
            {
                // Metre view over RoomHeightMm; for example, setting 2.7 stores 2700, and 2700
                // reads back as 2.7.
                return RoomHeightMm / 1000.0d;
            }
            set
            {
                RoomHeightMm = value * 1000;
            }
        }

        [UgoProperty]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.RoomHeightInMм)]
        [Property(Text = CaeProjectLocalizationDictionary.RoomHeightInMм, Category = PlatformLocalizationDictionary.Common, Description = CaeProjectLocalizationDictionary.RoomHeightInMмDescription)]
        [PropertyOrder(107)]
        public double RoomHeightMm 
        {
            get
            {
                // The setter refuses zero and negative values and keeps the previous height, so
                // the value is always positive. Math.Abs additionally guards whatever the field
                // holds.
                return Math.Abs(_roomHeight);
            }
            set
            {
                if (value > 0)
                {
                    _roomHeight = value;
                }
            }
        }

        [Property(Text = CadToolwareLocalizationDictionary.RectOnPlan, Category = CadToolwareLocalizationDictionary.Output, Visible = true)]
        [PropertyOrder(303)]
        public override bool IsRectOnPlan
        {
            get
            {
                // Overridden only to place the base property in the Output category of the
                // property page.
                return base.IsRectOnPlan;
            }
            set
            {
                base.IsRectOnPlan = value;
            }
        }

        [Property(Text = "AppType", Visible = false)]
        public ApplicationTypeEnum AppType
        {
            get
            {
                // Hidden from the property page; it reports the application the contour is running
                // in.
                return ApplicationInformation.ApplicationType;
            }
        }

        public void SortRoomSlaves()
        {
            // Slaves that are not IRoomSlave, or that have a RoomIndex of 0 or less, go here and
            // keep their original order.
            List<AcadObjectRef> findedSlaves = new List<AcadObjectRef>();
            List<AcadObjectRef> roomSlaves = new List<AcadObjectRef>();
            foreach (AcadObjectRef objRef in SlaveList)
            {
                IRoomSlave roomSlave = objRef.RefObject as IRoomSlave;
                if (roomSlave == null)
                {
                    findedSlaves.Add(objRef);
                }
                else
                {
                    if (roomSlave.RoomIndex <= 0)
                    {
                        findedSlaves.Add(objRef);
                    }
                    else
                    {
                        roomSlaves.Add(objRef);
                    }
                }
            }

            // Only the indexed room slaves are sorted by RoomSlaveSort. For example, [A idx 2, B
            // not a room slave, C idx 0, D idx 1] ends as the sorted A and D, then B, C.
            CollectionUtills.InsertionSort(roomSlaves, new RoomSlaveSort());
            // The list is rebuilt only after both partitions are complete, because SlaveList is
            // being enumerated above. SaveMe runs before the structure-change notice so that
            // listeners see the stored order.
            SlaveList.Clear();
            SlaveList.AddRange(roomSlaves);
            SlaveList.AddRange(findedSlaves);
            SaveMe();
            OnObjectStructChanged();
        }

        #endregion

        #region IRoomContour Members

        public string ContourName
        {
            // Joined with a single space, so an empty description leaves a trailing space, as in
            // "101 ".
            get { return RoomName + " " + RoomDescription; }
        }

        #endregion

        #region IBuildingModelContour Members

        public string Number
        {
            get
            {
                return RoomName;
            }
        }

        public string Description
        {
            get
            {
                return RoomDescription;
            }
        }

        public double Height
        {
            get
            {
                // Height for the building model is given in millimetres, not the metres of
                // RoomHeight.
                return RoomHeightMm;
            }
        }

        public IEnumerable<Enum> TreeImages
        {
            get
            {
                // A new list is built on each read, so callers may change it freely.
                return new List<Enum>(new Enum[] { Images.RoomCircle });
            }
        }

        #endregion

        #region I3DObjectView

        /// <summary>
        /// The room has no 2D symbol; it is drawn only through its outline and the 3D view parts
        /// below.
        /// </summary>
        public override bool Show2DUgo
        {
            get { return false; }
        }

        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            List<IViewPart> list = new List<IViewPart>();
            // Without points, no view parts are produced.
            if(CurvePnts.Count == 0)
            {
                return list;
            }
            // Seeding with the first point means it gets only a vertical edge. Each later point
            // adds a vertical edge plus floor and ceiling edges to the point before it. The
            // closing edge back to the first point is drawn after the loop.
            Point3d lastPart = CurvePnts[0];
            foreach (var part in CurvePnts)
            {
                list.Add(new LineViewPart(new Point3d(part.X, part.Y, 0), new Point3d(part.X, part.Y, RoomHeightMm), true, 0, 0, 0));
                if (lastPart != part)
                {
                    list.Add(new LineViewPart(new Point3d(lastPart.X, lastPart.Y, 0), new Point3d(part.X, part.Y, 0), true, 0, 0, 0));
                    list.Add(new LineViewPart(new Point3d(lastPart.X, lastPart.Y, RoomHeightMm), new Point3d(part.X, part.Y, RoomHeightMm), true, 0, 0, 0));
                }
                lastPart = part;
            }
            // Closing edges are added only for three or more points when the last point differs
            // from the first. A triangle therefore yields 3 vertical edges, 2 floor and 2 ceiling
            // edges inside the loop, and 2 closing edges: 9 parts in all.
            if (CurvePnts.Count > 2 && lastPart != CurvePnts[0])
            {
                Point3d firstPart = CurvePnts[0];
                list.Add(new LineViewPart(new Point3d(lastPart.X, lastPart.Y, 0), new Point3d(firstPart.X, firstPart.Y, 0), true, 0, 0, 0));
                list.Add(new LineViewPart(new Point3d(lastPart.X, lastPart.Y, RoomHeightMm), new Point3d(firstPart.X, firstPart.Y, RoomHeightMm), true, 0, 0, 0));
            }
            return list;
        }

        #endregion
        private IBuildingModelObject CreateElement()
        {
            // The model element shares the contour's AcId and Layer and is drawn by a
            // RoomModelDwgViewCreator.
            IBuildingModelObject elModel = new RoomElementModel(AcId, new RoomModelDwgViewCreator()) { Layer = Layer };
            
            return elModel;
        }


        #region IBuildingModelObjectProvider Members

        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            IBuildingModelObject elModel = CreateElement();
            // The element's geometry comes from the base class's 3D view; each part is then put on
            // the contour's LayerName.
            elModel.ViewParts.AddRange(GetGraphic3DView());
            foreach (var part in elModel.ViewParts)
            {
                part.LayerName = LayerName;
            }
            var list = new List<IBuildingModelObject>();
            list.Add(elModel);
            return list;
        }

        #endregion

        #region IAcadContour Members

        public List<Point3d> DefineRectangle()
        {
            // Rectangle building and adding it to this contour are both delegated to
            // ContourRectangleBuilder.
            return ContourRectangleBuilder.BuildRectangleAndAddToContour(this);
        }

        #endregion

        #region IComparable<RoomContour> Members

        int IComparable<RoomContour>.CompareTo(RoomContour other)
        {
            // Ordering between rooms is decided by ContourComparer.
            return ContourComparer.Comparison(this, other);
        }

        #endregion

        #region IComparable Members

        public override int CompareTo(object obj)
        {
            // Any argument that is not a RoomContour reaches ContourComparer as null.
            return (this as IComparable<RoomContour>).CompareTo(obj as RoomContour);
        }

        #endregion

        #region IPort Members

        List<IPortSlave> IPort.Slaves
        {
            get
            {
                // A fresh list holding only the entries of SlaveList whose object implements
                // IPortSlave.
                List<IPortSlave> slaves = new List<IPortSlave>();

                foreach (var objRef in SlaveList)
                {
                    IPortSlave slave = objRef.RefObject as IPortSlave;
                    if (slave != null)
                    {
                        slaves.Add(slave);
                    }
                }

                return slaves;
            }
        }

        protected override void OnRectNameChanged(string oldName, string newName)
        {
            // A rename of the plan rectangle is forwarded to every attached rename-handler
            // extension; null entries are skipped.
            var extensions = GetExtensions<IRectRenameHandlerExtension>();
            foreach (var ext in extensions)
            {
                ext?.OnRectNameChanged(oldName, newName);
            }
        }

        string IPort.GetPortName()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
        {
            foreach (var slave in slaveList)
            {
                // Only room slaves that have no parent are attached; any other object in the list
                // is skipped without notice, so objects already owned elsewhere are not taken
                // over.
                if (slave is IRoomSlave && slave.ParentObject == null)
                {
                    AddSlave(slave);
                }
            }
        }

        void IPort.Remove(List<IAcadMasterSlaveObject> objList)
        {
            // Unlike AddSlave, no type filter is applied; each object is handed to RemoveSlave.
            foreach (var slave in objList)
            {
                RemoveSlave(slave);
            }
        }

        ConnectHighlightInfo IPort.GetHighlightInfo()
        {
            // The room itself is highlighted yellow and each of its slaves green.
            ConnectHighlightInfo info = new ConnectHighlightInfo();
            info.YellowObjects.Add(AcId);
            foreach (var slaveRef in SlaveList)
            {
                info.GreenObjects.Add(slaveRef.AcId);
            }
            return info;
        }

        string IPort.OutLabel
        {
            get
            {
                // Returns the room name, because the RoomName setter writes the same value to
                // TitleName.
                return TitleName;
            }
        }
        #endregion

        public override Enum Image
        {
            get
            {
                return Images.RoomCircle;
            }
        }
    }
}
