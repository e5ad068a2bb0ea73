/*
 * Declares image keys as enum members, covering calculation, checks, documents, buildings, zones
 * and network items.
 */
using System.Collections.Generic;

namespace Prisarix.CAE
{
    /// <summary>
    /// Members take implicit integer values from zero in declaration order, so Calc is 0, Calc2 is
    /// 1 and Good is 2; inserting a member shifts every later value, which matters wherever numbers
    /// rather than names are stored or compared.
    /// </summary>
    public enum Images { 
        /// <summary>
        /// Names stand as written, including Cyrillic, lowercase and underscore-prefixed ones,
        /// which C# identifiers allow; renaming a member changes the string ToString returns for
        /// it.
        /// </summary>
        Calc, Calc2, Good, fault, NotChecked, TableHS, план, acad, таблица, таблица16, Spec, TreeView, Word, Excel, Dwg
        , Specification, Specification16, CableRep, CableRep16, Update, Bolid, edit, SelectionItem, SelectionRoot, Add, Test, TestAll, Up, Down, After, Before
        , pack2, package_add, graf, point, List, List16, compass, план16, Check, ugolistitem, ugolistitemroot, ErrorProp
        , AreaHierarchyContour, AddExistDwg, UpdateDwgScale, PlaceOnDwg, EtmIcon, Building, Floor, RoomCircle, BuildingNotDifined
        , Warning, Explode, CadLibExplode, doc3d, doc3d_24, Model3d, IFC, ifc_doc, export_revit_file_16, export_revit_pipe_16
        , evos, ProjectModel, ZoneType, ZoneName, Zones, Territory, BimZone
        , Document_xml_16, Document_xml_20, Register1_16, Register1_20
        , Нет
        , UtilityUnit, AcadExProductContainer, Delete, ReportGroup, ExcelFile16x16, ShowOnPlan
        , PropertyGray, PropertyBlue, PropertyRed, Tree_16x16, UnknowGx, CaeOnPlanPlacement, Image_002_TechConnect, RedStar, ForwardImg
        // Keys that the other parts' CAE trees, groups and nets show.
        , Zone, Building24, FolderClose24, CaeGroup, CirclePlus, CadGridLabel, RibbonGenericCombine, smallViewportView
        , NetCalculatedObjectHollow, NetCalculatedWithErrorObjectHollow, NetNotCalculatedObjectHollow
        , FireAlarmControll, FireAlarmControllZones, ЗонаПожарнойЗащиты, ПротивопожарнаяЗащита, ТипЗоныПожарнойЗащиты
        , Fixed, Fixing, ControlNetCable, SCS_SB, SCS_SCL, W_CtrolCabel, W_PowerCabel, W_VerticalCanal
        , _0304_ConnectomImageIn, _0304_ConnectorImageOut, _0307_ConnectorImageSegment
        // The ET model's check-refresh menu command.
        , InspectorChecklistValid
    }
}
