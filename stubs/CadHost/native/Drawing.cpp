// Stand-in for the CAD host's drawing and its wise objects (part of CwWiseObject.dll, see CadHostNative.h): the
// current drawing's objects kept in memory, and the native wise-object interfaces the add-in's wrappers call on them
// (IAcadWoWrapDrive, IWoDrive, IWoWiseObject, IDoDrive, IWoContour, IWoElement and IWoTextElement with their data, in the vtable slot
// order of "mono ncad.exe --vtables"). As in the CAD, an object is the host's (its handle in the drawing, its paper, its
// geometry, layer and visibility), and its wise-object data is the add-in's: creating an object asks the add-in's
// factory (RegisterInteropWoFactoryDelegates) for its managed controller, which holds the object's type, class,
// deposit, symbol and scale (reached through RegisterWoControllerDelegates) and its data record (the DsData, whose
// fields the add-in writes and reads through RegisterDsDataDelegates). The drawing holds data objects too
// (IAcadDoWrapDrive): a data record of its own, made by the add-in's factory, with a name and deposit or none, and no
// place in the plan (the add-in's objects keep their extensions' data so). An erased object stays in memory, marked so:
// its id no longer opens, and the lists leave it out. Only the methods the add-in calls are written; a slot before
// them that it does not call is a placeholder (SLOT) that says so on the error output and answers 0.
#include "CadHostNative.h"
#include <cstdio>
#include <cmath>
#include <cstdlib>
#include <vector>

// The add-in's callback tables that CwWiseObject.cpp keeps.
extern CallbackTable<33> woControllerDelegatesTable;
extern CallbackTable<3> woFactoryDelegatesTable;
extern CallbackTable<15> dsDataDelegatesTable;

struct DrawingObject;

namespace
{
    // The add-in's managed controller of an object (WoControllerInterop, fields in its struct's order).
    template <typename Function>
    Function Controller(int index) { return reinterpret_cast<Function>(woControllerDelegatesTable.functions[index]); }

    // The add-in's data record of an object (DsDataInterop, fields in its struct's order).
    template <typename Function>
    Function DsData(int index) { return reinterpret_cast<Function>(dsDataDelegatesTable.functions[index]); }

    // IWoContourData / IWoContourDataSimplified: a contour's vertices and its number circle (text, sizes, position).
    struct WoContourData
    {
        virtual void AddVertex(int index, Point3d* pos) = 0;
        virtual void RemVertex(int index) = 0;
        virtual void SetVertex(int index, Point3d* pos) = 0;
        virtual ErrCode SetContour(ArxArray<Point3d>* vertices) = 0;
        virtual ErrCode GetContour(ArxArray<Point3d>* vertices) = 0;
        virtual ErrCode GetRectArray(ArxArray<int>* indexList, ArxArray<ArxString>* nameList) = 0;
        virtual ErrCode GetRectVertexArray(int index, ArxArray<Point3d>* vertexList) = 0;
        virtual ErrCode GetRectData(int index, double* w, double* h) = 0;
        virtual ErrCode AddRect(ArxArray<Point3d>* points, ArxString* rectName) = 0;
        virtual ErrCode RemRect(int remIndex) = 0;
        virtual double GetArea() = 0;
        virtual void GetCircleText(ArxString* text) = 0;
        virtual void SetCircleText(ArxString* text) = 0;
        virtual double GetTextSize() = 0;
        virtual void SetTextSize(double size) = 0;
        virtual double GetCircleSize() = 0;
        virtual void SetCircleSize(double size) = 0;
        virtual Point3d* GetCirclePosition(Point3d* result) = 0;
        virtual void SetCirclePosition(Point3d* pos) = 0;
        virtual bool IsCircleText() = 0;
        virtual void SetIsCircleText(bool isCircle) = 0;
        virtual bool IsPlotContour() = 0;
        virtual void SetIsPlotContour(bool isPlot) = 0;
        virtual void GetTextLayer(ArxString* layer) = 0;
        virtual void SetTextLayer(ArxString* layer) = 0;
        virtual ErrCode SetRectVisible(bool isVisible) = 0;
        virtual ErrCode GetRectVisible(bool* isVisible) = 0;
        virtual void SetContourName(int index, ArxString* name) = 0;
    };

    // IWoContour: the contour part of an object.
    struct WoContour
    {
        virtual void* ContourData() = 0;
        virtual void* ContourDataSimplified() = 0;
        virtual void SetCircleTextFont(ArxString* name) = 0;
        virtual void GetCircleTextFont(ArxString* name) = 0;
    };

    // IWoConnectorData / IWoConnectorDataSimplified (its first 30 slots): a connector's path, its vertices in order.
    struct WoConnectorData
    {
        virtual ErrCode GetVertex(int index, Point3d* point) = 0;
        virtual ErrCode SetVertex(int index, Point3d point) = 0;
        virtual int GetVertexNumber() = 0;
        SLOT(3, "IWoConnectorData.GetLength(Int32, Int32, String)")
        SLOT(4, "IWoConnectorData.GetLength(Int32, Int32, Double)")
        SLOT(5, "IWoConnectorData.GetLength(Int32, Int32)")
        virtual double GetLength() = 0;
        SLOT(7, "IWoConnectorData.GetHeight3D")
        SLOT(8, "IWoConnectorData.SetHeight3D")
        virtual ErrCode InsertVertexAt(int index, Point3d vertex) = 0;
        SLOT(10, "IWoConnectorData.RemoveVertexAt")
        SLOT(11, "IWoConnectorData.ClearOffsets")
        SLOT(12, "IWoConnectorData.AddOffset")
        SLOT(13, "IWoConnectorData.GetOffsetThreadId")
        SLOT(14, "IWoConnectorData.GetOrientation")
        SLOT(15, "IWoConnectorData.SetOrientation")
        SLOT(16, "IWoConnectorData.GetShowOrientation")
        SLOT(17, "IWoConnectorData.SetShowOrientation")
        SLOT(18, "IWoConnectorData.GetIsRevertLineType")
        SLOT(19, "IWoConnectorData.SetIsRevertLineType")
        SLOT(20, "IWoConnectorData.SetSingleSegmentBehavior")
        SLOT(21, "IWoConnectorData.GetSingleSegmentBehavior")
        SLOT(22, "IWoConnectorData.GetThreadEndPoint")
        SLOT(23, "IWoConnectorData.GetExtensionGeometry")
        SLOT(24, "IWoConnectorData.GetSegmentCpIdInfo")
        SLOT(25, "IWoConnectorData.GetCp3DPosition")
        SLOT(26, "IWoConnectorData.GetVertexPointArray(Int32, Int32, Point3d[], Double)")
        SLOT(27, "IWoConnectorData.GetVertexPointArray(Int32, Int32, Point3d[])")
        SLOT(28, "IWoConnectorData.GetVertexPointArray(Point3d[], Boolean)")
        SLOT(29, "IWoConnectorData.GetVertexPointArrayWithCpPoints")
        SLOT(30, "IWoConnectorData.GetClosestPoint(Point3d, Int32, Point3d, Point3d, Double)")
        SLOT(31, "IWoConnectorData.GetClosestPoint(Point3d, Point3d, Point3d, Int32, Double)")
        SLOT(32, "IWoConnectorData.GetClosestPointToLine")
        SLOT(33, "IWoConnectorData.GetCpIdDirection")
        SLOT(34, "IWoConnectorData.GetSegmentByPoint")
        SLOT(35, "IWoConnectorData.GetSegmentPositionByPoint")
        virtual bool IsCurved() = 0;
        SLOT(37, "IWoConnectorData.SetCurve")
        SLOT(38, "IWoConnectorData.GetCurve")
        SLOT(39, "IWoConnectorData.GetSegmentDirection")
        SLOT(40, "IWoConnectorData.GetHeight3DOfEnd")
        SLOT(41, "IWoConnectorData.SetHeight3DOfEnd")
    };

    // IWoConnector: the connector part of an object.
    struct WoConnector
    {
        virtual void* ConnectorController() = 0;
        virtual void* ConnectorControllerSimplified() = 0;
        SLOT(2, "IWoConnector.ClearOffsetsExtensions")
        SLOT(3, "IWoConnector.getSegmentCpId_XY_Direction")
        SLOT(4, "IWoConnector.PsevdoMove")
        SLOT(5, "IWoConnector.GetDirectionVector")
        SLOT(6, "IWoConnector.DrawFromSecondVertex")
        SLOT(7, "IWoConnector.SetJigMode")
        SLOT(8, "IWoConnector.GetJigMode")
        SLOT(9, "IWoConnector.ShiftElementOnConnector")
    };

    // IWoView3DPartsSimplified / IWoView3dParts: the object's 3D view, the views the add-in adds to it (its graphic
    // blocks, boxes, lines, cones, spheres, entities, a trace's section along its path).
    struct WoView3DParts
    {
        virtual void ClearViews() = 0;
        virtual ObjectId* GetGraphicBlock(ObjectId* result, ArxString* name) = 0;
        virtual ObjectId* CreateGraphicBlock(ObjectId* result, ArxString* name) = 0;
        virtual bool IsGraphicBlockUpdated(ObjectId viewId) = 0;
        virtual void UpdateGraphicBlock(ObjectId viewId, void* entities) = 0;
        virtual void AddGraphicView(Point3d* center, ObjectId viewId, HandleId, bool, double, double, double, ArxString* layer) = 0;
        virtual void AddGraphicView(Point3d* center, void* entities, HandleId, bool, double, double, double, ArxString* layer) = 0;
        virtual void AddBoxView(Point3d* center, double x, double y, double z, HandleId, bool, double, double, double, ArxString* layer) = 0;
        virtual void AddLineView(Point3d* center, Point3d* from, Point3d* to, HandleId, bool, double, double, double, ArxString* layer) = 0;
        virtual void AddSectionTraceView(void* traceViewInfo, ArxString* layer) = 0;
        virtual void AddConeView(Point3d* center, double radius1, double radius2, double height, HandleId, bool, double, double, double, ArxString* layer) = 0;
        virtual void AddSphereView(Point3d* center, double radius, HandleId, ArxString* layer) = 0;
        virtual void AddEntityView(Point3d* center, double height, ObjectId ownerId, HandleId, ArxString* layer) = 0;
        virtual void AddBoxSectionItem(double x, double y, double shiftX, double shiftY) = 0;
        virtual void AddPolyLineSectionItem(ArxArray<Point3d>* points, double shiftX, double shiftY) = 0;
        virtual void AddCircleSectionItem(double radius, double shiftX, double shiftY) = 0;
        virtual void SetPathCurve(ArxArray<Point3d>* points) = 0;
        virtual void SetSectionTraceGap(Point3d* from, Point3d* to, double startGap, double endGap) = 0;
    };

    // IWoElementData / IWoElementDataSimplified: an element's placement (its centre, direction, how it shows).
    struct WoElementData
    {
        virtual void RotateElement(double angle, Point3d* axe) = 0;
        virtual Point3d* GetCenter(Point3d* result) = 0;
        virtual void SetCenter(Point3d* center) = 0;
        virtual Point3d* GetCenter3D(Point3d* result) = 0;
        virtual void SetCenter3D(Point3d* center) = 0;
        virtual bool GetIsModifiyer() = 0;
        virtual void SetIsModifiyer(bool mode) = 0;
        SLOT(7, "IWoElementData.GetUgoData")
        SLOT(8, "IWoElementData.GetOpticAxe")
        virtual Point3d* GetUgoDirection(Point3d* result) = 0;
        virtual void SetUgoDirection(Point3d* direction) = 0;
        virtual bool GetAcsoViewMode() = 0;
        virtual void SetAcsoViewMode(bool isAcso) = 0;
        virtual bool GetXCutDir() = 0;
        virtual void SetXCutDir(bool isXDir) = 0;
        SLOT(15, "IWoElementData.GetExtensionGeometry")
        virtual double GetViewSlope() = 0;
        virtual void SetViewSlope(double angle) = 0;
        SLOT(18, "IWoElementData.get_xformIn")
        SLOT(19, "IWoElementData.transform")
        SLOT(20, "IWoElementData.SetCoordSystem")
    };

    // IWoTextElement: a text element's text and how it shows (its position is the element's centre).
    struct WoTextElement
    {
        virtual void SetPosition(Point3d* pos) = 0;
        virtual Point3d* GetPosition(Point3d* result) = 0;
        virtual void SetText(ArxString* text) = 0;
        virtual void GetText(ArxString* text) = 0;
        virtual double GetTextSize() = 0;
        virtual void SetTextSize(double size) = 0;
        virtual void SetFont(ArxString* name) = 0;
        virtual void GetFont(ArxString* name) = 0;
        virtual void SetTextStyle(ObjectId* textStyle) = 0;
        virtual void SetTextStyle() = 0;
        virtual ObjectId* GetTextStyle(ObjectId* result) = 0;
        virtual void SetWipeout(bool mode) = 0;
        virtual bool GetWipeout() = 0;
        virtual bool IsTextUp() = 0;
        virtual void SetTextUp(bool mode) = 0;
        virtual bool IsHorizontalMode() = 0;
        virtual void SetHorizontalMode(bool mode) = 0;
        virtual int GetNoteType() = 0;
        virtual void SetNoteType(int type) = 0;
        virtual void GetNoteTypeName(ArxString* name) = 0;
        virtual void SetNoteTypeName(ArxString* name) = 0;
        virtual int GetNoteLayerRule() = 0;
        virtual void SetNoteLayerRule(int rule) = 0;
    };

    // IWoElement: the element part of an object.
    struct WoElement
    {
        virtual bool IsAcsoSchemeConsumer() = 0;
        virtual bool IsAcsoSchemeMediator() = 0;
        virtual bool IsAcsoSchemeRotateVertical() = 0;
        virtual void* ElementData() = 0;
        virtual void* ElementDataSimplified() = 0;
        SLOT(5, "IWoElement.GetWoExtensions")
    };

    // IDoDrive: the object's data record.
    struct DoDrive
    {
        SLOT(0, "IDoDrive.GetCadObject")
        virtual bool InitDs(ArxString* dataName, int versionId) = 0;
        virtual bool IsInit() = 0;
        virtual void GetDataName(ArxString* name) = 0;
        virtual short GetVersionId() = 0;
        virtual HandleId* GetParentId(HandleId* result) = 0;
        virtual void SetParentId(HandleId parent) = 0;
        SLOT(7, "IDoDrive.GetHardSubDataIds")
        SLOT(8, "IDoDrive.ClearObjectReferences")
        virtual bool IsModified() = 0;
        virtual void ReleaseModified() = 0;
        SLOT(11, "IDoDrive.ConvertFrom")
        SLOT(12, "IDoDrive.CopyStruct")
        virtual void* GetDsData() = 0;
    };

    // IWoWiseObject: the object's wise-object properties, held by the add-in's controller.
    struct WoWiseObject
    {
        SLOT(0, "IWoWiseObject.CopyFrom")
        SLOT(1, "IWoWiseObject.DataIn")
        SLOT(2, "IWoWiseObject.DataOut")
        SLOT(3, "IWoWiseObject.GetConnData")
        SLOT(4, "IWoWiseObject.GetWoData")
        SLOT(5, "IWoWiseObject.GetDsData")
        virtual void* GetWoView3DParts() = 0;
        virtual void* GetWoView3DPartsSimplified() = 0;
        SLOT(8, "IWoWiseObject.GetWoViewGraphics")
        SLOT(9, "IWoWiseObject.GetWoViewGraphicsSimplified")
        virtual ObjectId* GetCompositOwner(ObjectId* result) = 0;
        virtual void SetCompositOwner(ObjectId* ownerId) = 0;
        virtual int IsIndependent() = 0;
        virtual void SetIndependence(int mode) = 0;
        virtual void SetUgoId(ObjectId id, bool changeOrigId) = 0;
        virtual ObjectId* GetUgoId(ObjectId* result) = 0;
        virtual ObjectId* GetOrigUgoId(ObjectId* result) = 0;
        virtual void SetOrigUgoId(ObjectId id) = 0;
        virtual bool AllowOrientation() = 0;
        virtual void SetAllowOrientation(bool mode) = 0;
        virtual int IsVolumeIncut() = 0;
        virtual void SetVolumeIncut(int value) = 0;
        virtual void HighlightObject(int color) = 0;
        virtual void UnhighlightObject() = 0;
        virtual void SetScaleFactor(double factor) = 0;
        virtual double GetScaleFactor() = 0;
        virtual void SetAcadUnit(double unit) = 0;
        virtual double GetAcadUnit() = 0;
        virtual void SetObjectDepositId(int depId) = 0;
        virtual int GetObjectDepositId() = 0;
        virtual void SetWoType(int type) = 0;
        virtual int GetWoType() = 0;
        virtual void SetWoClassType(int type) = 0;
        virtual int GetWoClassType() = 0;
        virtual void SetWoPourposeType(int type) = 0;
        virtual int GetWoPourposeType() = 0;
        virtual bool IsSoftGripMode() = 0;
        virtual bool GetPermanent3DMode() = 0;
        virtual void SetPermanent3DMode(bool mode) = 0;
    };

    // IWoDrive: the object in the drawing (its data type, visibility, layer, position).
    struct WoDrive
    {
        virtual void* GetWo() = 0;
        virtual ErrCode SetDataType(ArxString* name) = 0;
        SLOT(2, "IWoDrive.ChangeDataType")
        virtual void* GetDoDrive() = 0;
        virtual void SetVisible(bool mode) = 0;
        virtual bool IsVisible() = 0;
        SLOT(6, "IWoDrive.SetLinetypeScale")
        SLOT(7, "IWoDrive.GetIdByHandle")
        SLOT(8, "IWoDrive.AddNewAttributeConnectionPoint")
        SLOT(9, "IWoDrive.SetAttributeCpPosition")
        SLOT(10, "IWoDrive.CreateConnectionPoints")
        SLOT(11, "IWoDrive.GetWoMasterLevel")
        SLOT(12, "IWoDrive.UpdateConnPointPosition")
        SLOT(13, "IWoDrive.RescaleObject")
        SLOT(14, "IWoDrive.GetSubObjectCpInfo")
        virtual void SetWoLayer(ArxString* name) = 0;
        virtual void GetWoLayer(ArxString* name) = 0;
        SLOT(17, "IWoDrive.GetDatabase")
        virtual ErrCode GetWoPosition(Point3d* pos) = 0;
        SLOT(19, "IWoDrive.CopyGeomInfo")
        SLOT(20, "IWoDrive.AcsonTransform")
        virtual void BeginUpdate(int updateMode) = 0;
        virtual bool EndUpdate() = 0;
        SLOT(23, "IWoDrive.SendMoveEvent")
        SLOT(24, "IWoDrive.SendToBottomZOrder")
        SLOT(25, "IWoDrive.SendToTopZOrder")
    };

    template <typename Interface>
    struct Part : Interface
    {
        DrawingObject* object = nullptr;
    };

    struct WoContourDataPart;
    struct WoContourPart;
    struct WoConnectorPart;
    struct WoConnectorDataPart;
    struct WoView3DPartsPart;
    struct WoElementDataPart;
    struct WoElementPart;
    struct WoTextElementPart;
    struct DoDrivePart;
    struct WoWiseObjectPart;
    struct WoDrivePart;
}

// An object of the drawing: its handle and paper, the add-in's controller (its wise-object data), and what the host
// keeps of it (layer, visibility, contour geometry and number circle).
struct DrawingObject
{
    HandleId handle{};
    int paperId = 0;
    bool erased = false;
    int openCount = 0;
    void* controller = nullptr;
    std::u16string layer = u"0";
    bool visible = true;
    std::vector<Point3d> vertices;
    std::u16string circleText;
    std::u16string circleTextFont;
    std::u16string textLayer;
    double textSize = 2.5;
    double circleSize = 5.0;
    Point3d circlePosition{};
    bool isCircleText = true;
    bool isPlotContour = true;
    bool rectVisible = true;
    // A contour's named rectangles (its rectangular zones), each with its corners.
    struct Rect
    {
        std::u16string name;
        std::vector<Point3d> points;
    };
    std::vector<Rect> rects;
    // The 3D view the add-in built last: the kind of each view in it, its graphic blocks by name (a block is updated
    // once its entities are given), the section trace's path.
    std::vector<const char*> views;
    std::vector<std::pair<std::u16string, bool>> graphicBlocks;
    std::vector<Point3d> pathCurve;
    // The colour the host highlights it in (0xRRGGBB; -1 for none).
    int highlight = -1;
    Point3d center{};
    Point3d ugoDirection{ 1, 0, 0 };
    bool isModifier = false;
    bool acsoViewMode = false;
    bool xCutDir = false;
    double viewSlope = 0;
    std::u16string text;
    double elementTextSize = 2.5;
    std::u16string font;
    ObjectId textStyle{ nullptr };
    bool wipeout = false;
    bool textUp = false;
    bool horizontalMode = false;
    int noteType = 0;
    std::u16string noteTypeName;
    int noteLayerRule = 0;

    // A data object: no wise object (no controller), its data record made on its own; its name and deposit (empty for
    // an unnamed one).
    bool isData = false;
    void* dsData = nullptr;
    std::u16string doName;
    std::u16string depName;

    WoDrivePart* drive;
    WoWiseObjectPart* wise;
    DoDrivePart* doDrive;
    WoContourPart* contour;
    WoView3DPartsPart* view3D;
    WoContourDataPart* contourData;
    WoElementPart* element;
    WoElementDataPart* elementData;
    WoTextElementPart* textElement;
    WoConnectorPart* connector;
    WoConnectorDataPart* connectorData;

    DrawingObject();
    void* DsDataPtr() const { return isData ? dsData : Controller<void* (*)(void*)>(2)(controller); }
};

namespace
{
    // The drawing: its objects in the order made, the handle the next one gets, the paper it is (the open project's
    // paper, 0 with none open).
    std::vector<DrawingObject*> objects;
    unsigned int nextHandle = 1;
    int currentPaper = 0;

    std::vector<Point3d> Points(ArxArray<Point3d>* array)
    {
        std::vector<Point3d> points;
        for (int i = 0; array != nullptr && array->data != nullptr && i < array->size; ++i) points.push_back(array->data[i]);
        return points;
    }

    struct WoContourDataPart : Part<WoContourData>
    {
        void AddVertex(int index, Point3d* pos) override
        {
            auto& vertices = object->vertices;
            std::size_t at = index < 0 || static_cast<std::size_t>(index) > vertices.size() ? vertices.size() : index;
            vertices.insert(vertices.begin() + at, *pos);
        }

        void RemVertex(int index) override
        {
            if (index >= 0 && static_cast<std::size_t>(index) < object->vertices.size()) object->vertices.erase(object->vertices.begin() + index);
        }

        void SetVertex(int index, Point3d* pos) override
        {
            if (index >= 0 && static_cast<std::size_t>(index) < object->vertices.size()) object->vertices[index] = *pos;
        }

        ErrCode SetContour(ArxArray<Point3d>* vertices) override
        {
            object->vertices = Points(vertices);
            return sOK;
        }

        ErrCode GetContour(ArxArray<Point3d>* vertices) override
        {
            const auto& points = object->vertices;
            delete[] vertices->data;
            vertices->data = points.empty() ? nullptr : new Point3d[points.size()];
            for (std::size_t i = 0; i < points.size(); ++i) vertices->data[i] = points[i];
            vertices->size = vertices->maxSize = static_cast<int>(points.size());
            return sOK;
        }

        // The contour's rectangles: their indexes and names side by side, the corners of one, its width and height
        // (its first two sides), adding one with its corners and name, removing one by index (-1: all), renaming one.
        ErrCode GetRectArray(ArxArray<int>* indexList, ArxArray<ArxString>* nameList) override
        {
            const auto& rects = object->rects;
            int count = static_cast<int>(rects.size());
            delete[] indexList->data;
            indexList->data = count > 0 ? new int[count] : nullptr;
            for (int i = 0; i < nameList->size; ++i) delete nameList->data[i].data;
            delete[] nameList->data;
            nameList->data = count > 0 ? new ArxString[count] : nullptr;
            for (int i = 0; i < count; ++i)
            {
                indexList->data[i] = i;
                nameList->data[i].data = new ArxStringData{ rects[i].name };
            }
            indexList->size = indexList->maxSize = nameList->size = nameList->maxSize = count;
            return sOK;
        }

        ErrCode GetRectVertexArray(int index, ArxArray<Point3d>* vertexList) override
        {
            if (index < 0 || static_cast<std::size_t>(index) >= object->rects.size()) return eInvalidInput;
            const auto& points = object->rects[index].points;
            delete[] vertexList->data;
            vertexList->data = points.empty() ? nullptr : new Point3d[points.size()];
            for (std::size_t i = 0; i < points.size(); ++i) vertexList->data[i] = points[i];
            vertexList->size = vertexList->maxSize = static_cast<int>(points.size());
            return sOK;
        }

        ErrCode GetRectData(int index, double* w, double* h) override
        {
            if (index < 0 || static_cast<std::size_t>(index) >= object->rects.size() || object->rects[index].points.size() < 3) return eInvalidInput;
            const auto& p = object->rects[index].points;
            *w = std::hypot(p[1].x - p[0].x, p[1].y - p[0].y);
            *h = std::hypot(p[2].x - p[1].x, p[2].y - p[1].y);
            return sOK;
        }

        ErrCode AddRect(ArxArray<Point3d>* points, ArxString* rectName) override
        {
            auto corners = Points(points);
            if (corners.size() != 4) return eInvalidInput;
            object->rects.push_back(DrawingObject::Rect{ rectName != nullptr && rectName->data != nullptr ? rectName->data->value : u"", corners });
            return sOK;
        }

        ErrCode RemRect(int remIndex) override
        {
            auto& rects = object->rects;
            if (remIndex == -1) rects.clear();
            else if (remIndex >= 0 && static_cast<std::size_t>(remIndex) < rects.size()) rects.erase(rects.begin() + remIndex);
            else return eInvalidInput;
            return sOK;
        }

        void SetContourName(int index, ArxString* name) override
        {
            if (index >= 0 && static_cast<std::size_t>(index) < object->rects.size()) object->rects[index].name = name->data->value;
        }

        // The area the closed contour encloses in its plane (the shoelace sum of its vertices).
        double GetArea() override
        {
            const auto& points = object->vertices;
            double sum = 0;
            for (std::size_t i = 0; i < points.size(); ++i)
            {
                const auto& a = points[i];
                const auto& b = points[(i + 1) % points.size()];
                sum += a.x * b.y - b.x * a.y;
            }
            return sum < 0 ? -sum / 2 : sum / 2;
        }

        void GetCircleText(ArxString* text) override { text->data->value = object->circleText; }
        void SetCircleText(ArxString* text) override { object->circleText = text->data->value; }
        double GetTextSize() override { return object->textSize; }
        void SetTextSize(double size) override { object->textSize = size; }
        double GetCircleSize() override { return object->circleSize; }
        void SetCircleSize(double size) override { object->circleSize = size; }
        Point3d* GetCirclePosition(Point3d* result) override
        {
            *result = object->circlePosition;
            return result;
        }
        void SetCirclePosition(Point3d* pos) override { object->circlePosition = *pos; }
        bool IsCircleText() override { return object->isCircleText; }
        void SetIsCircleText(bool isCircle) override { object->isCircleText = isCircle; }
        bool IsPlotContour() override { return object->isPlotContour; }
        void SetIsPlotContour(bool isPlot) override { object->isPlotContour = isPlot; }
        void GetTextLayer(ArxString* layer) override { layer->data->value = object->textLayer; }
        void SetTextLayer(ArxString* layer) override { object->textLayer = layer->data->value; }
        // Whether the contour's rectangles show on the plan (the stand-in's contours hold none; the setting is kept).
        ErrCode SetRectVisible(bool isVisible) override
        {
            object->rectVisible = isVisible;
            return sOK;
        }
        ErrCode GetRectVisible(bool* isVisible) override
        {
            *isVisible = object->rectVisible;
            return sOK;
        }
    };

    // The object's 3D view: each view added is kept by its kind (the drawing in memory draws none of them); a graphic
    // block stands by its name, made once, and is updated once its entities are given; a trace's section follows the
    // path curve given last.
    struct WoView3DPartsPart : Part<WoView3DParts>
    {
        void Add(const char* kind) { object->views.push_back(kind); }
        void ClearViews() override { object->views.clear(); }

        // A block's id is its place among the object's blocks, counted from 1 (a null id: none of that name).
        ObjectId* GetGraphicBlock(ObjectId* result, ArxString* name) override
        {
            auto& blocks = object->graphicBlocks;
            std::size_t i = 0;
            while (i < blocks.size() && blocks[i].first != name->data->value) ++i;
            *result = ObjectId{ i < blocks.size() ? reinterpret_cast<void*>(i + 1) : nullptr };
            return result;
        }
        ObjectId* CreateGraphicBlock(ObjectId* result, ArxString* name) override
        {
            if (GetGraphicBlock(result, name)->id == nullptr)
            {
                object->graphicBlocks.emplace_back(name->data->value, false);
                *result = ObjectId{ reinterpret_cast<void*>(object->graphicBlocks.size()) };
            }
            return result;
        }
        std::pair<std::u16string, bool>* Block(ObjectId viewId)
        {
            auto i = reinterpret_cast<std::size_t>(viewId.id);
            return i >= 1 && i <= object->graphicBlocks.size() ? &object->graphicBlocks[i - 1] : nullptr;
        }
        bool IsGraphicBlockUpdated(ObjectId viewId) override { return Block(viewId) != nullptr && Block(viewId)->second; }
        void UpdateGraphicBlock(ObjectId viewId, void*) override
        {
            if (Block(viewId) != nullptr) Block(viewId)->second = true;
        }
        void AddGraphicView(Point3d*, ObjectId, HandleId, bool, double, double, double, ArxString*) override { Add("block"); }
        void AddGraphicView(Point3d*, void*, HandleId, bool, double, double, double, ArxString*) override { Add("graphic"); }
        void AddBoxView(Point3d*, double, double, double, HandleId, bool, double, double, double, ArxString*) override { Add("box"); }
        void AddLineView(Point3d*, Point3d*, Point3d*, HandleId, bool, double, double, double, ArxString*) override { Add("line"); }
        void AddSectionTraceView(void*, ArxString*) override { Add("section"); }
        void AddConeView(Point3d*, double, double, double, HandleId, bool, double, double, double, ArxString*) override { Add("cone"); }
        void AddSphereView(Point3d*, double, HandleId, ArxString*) override { Add("sphere"); }
        void AddEntityView(Point3d*, double, ObjectId, HandleId, ArxString*) override { Add("entity"); }
        void AddBoxSectionItem(double, double, double, double) override { Add("box section"); }
        void AddPolyLineSectionItem(ArxArray<Point3d>*, double, double) override { Add("polyline section"); }
        void AddCircleSectionItem(double, double, double) override { Add("circle section"); }
        void SetPathCurve(ArxArray<Point3d>* points) override { object->pathCurve = Points(points); }
        void SetSectionTraceGap(Point3d*, Point3d*, double, double) override {}
    };

    // An element's placement. Rotating turns its direction about the axis given (through its centre).
    struct WoElementDataPart : Part<WoElementData>
    {
        void RotateElement(double angle, Point3d* axe) override
        {
            double length = std::sqrt(axe->x * axe->x + axe->y * axe->y + axe->z * axe->z);
            if (length == 0) return;
            Point3d k{ axe->x / length, axe->y / length, axe->z / length };
            Point3d v = object->ugoDirection;
            double c = std::cos(angle), s = std::sin(angle), dot = k.x * v.x + k.y * v.y + k.z * v.z;
            // Rodrigues' rotation of the direction about the unit axis k.
            object->ugoDirection = Point3d{ v.x * c + (k.y * v.z - k.z * v.y) * s + k.x * dot * (1 - c),
                                            v.y * c + (k.z * v.x - k.x * v.z) * s + k.y * dot * (1 - c),
                                            v.z * c + (k.x * v.y - k.y * v.x) * s + k.z * dot * (1 - c) };
        }

        // The centre in the plan (its height left out) and in space.
        Point3d* GetCenter(Point3d* result) override
        {
            *result = Point3d{ object->center.x, object->center.y, 0 };
            return result;
        }
        void SetCenter(Point3d* center) override { object->center = Point3d{ center->x, center->y, object->center.z }; }
        Point3d* GetCenter3D(Point3d* result) override
        {
            *result = object->center;
            return result;
        }
        void SetCenter3D(Point3d* center) override { object->center = *center; }
        bool GetIsModifiyer() override { return object->isModifier; }
        void SetIsModifiyer(bool mode) override { object->isModifier = mode; }
        Point3d* GetUgoDirection(Point3d* result) override
        {
            *result = object->ugoDirection;
            return result;
        }
        void SetUgoDirection(Point3d* direction) override { object->ugoDirection = *direction; }
        bool GetAcsoViewMode() override { return object->acsoViewMode; }
        void SetAcsoViewMode(bool isAcso) override { object->acsoViewMode = isAcso; }
        bool GetXCutDir() override { return object->xCutDir; }
        void SetXCutDir(bool isXDir) override { object->xCutDir = isXDir; }
        double GetViewSlope() override { return object->viewSlope; }
        void SetViewSlope(double angle) override { object->viewSlope = angle; }
    };

    // The stand-in's elements take no part in an automation scheme.
    struct WoElementPart : Part<WoElement>
    {
        bool IsAcsoSchemeConsumer() override { return false; }
        bool IsAcsoSchemeMediator() override { return false; }
        bool IsAcsoSchemeRotateVertical() override { return false; }
        void* ElementData() override;
        void* ElementDataSimplified() override;
    };

    // A text element: its text and settings are kept; it stands at the element's centre. Setting the style to none
    // (the overload without one) leaves the drawing's current style, the stand-in's null id.
    struct WoTextElementPart : Part<WoTextElement>
    {
        void SetPosition(Point3d* pos) override { object->center = *pos; }
        Point3d* GetPosition(Point3d* result) override
        {
            *result = object->center;
            return result;
        }
        void SetText(ArxString* text) override { object->text = text->data->value; }
        void GetText(ArxString* text) override { text->data->value = object->text; }
        double GetTextSize() override { return object->elementTextSize; }
        void SetTextSize(double size) override { object->elementTextSize = size; }
        void SetFont(ArxString* name) override { object->font = name->data->value; }
        void GetFont(ArxString* name) override { name->data->value = object->font; }
        void SetTextStyle(ObjectId* textStyle) override { object->textStyle = *textStyle; }
        void SetTextStyle() override { object->textStyle = ObjectId{ nullptr }; }
        ObjectId* GetTextStyle(ObjectId* result) override
        {
            *result = object->textStyle;
            return result;
        }
        void SetWipeout(bool mode) override { object->wipeout = mode; }
        bool GetWipeout() override { return object->wipeout; }
        bool IsTextUp() override { return object->textUp; }
        void SetTextUp(bool mode) override { object->textUp = mode; }
        bool IsHorizontalMode() override { return object->horizontalMode; }
        void SetHorizontalMode(bool mode) override { object->horizontalMode = mode; }
        int GetNoteType() override { return object->noteType; }
        void SetNoteType(int type) override { object->noteType = type; }
        void GetNoteTypeName(ArxString* name) override { name->data->value = object->noteTypeName; }
        void SetNoteTypeName(ArxString* name) override { object->noteTypeName = name->data->value; }
        int GetNoteLayerRule() override { return object->noteLayerRule; }
        void SetNoteLayerRule(int rule) override { object->noteLayerRule = rule; }
    };

    struct WoContourPart : Part<WoContour>
    {
        void* ContourData() override;
        void* ContourDataSimplified() override;
        void SetCircleTextFont(ArxString* name) override { object->circleTextFont = name->data->value; }
        void GetCircleTextFont(ArxString* name) override { name->data->value = object->circleTextFont; }
    };

    // A connector's path is kept as the object's vertices (listed as its outline); a vertex set past the end extends it.
    struct WoConnectorDataPart : Part<WoConnectorData>
    {
        ErrCode GetVertex(int index, Point3d* point) override
        {
            if (index < 0 || index >= static_cast<int>(object->vertices.size())) return eFAIL;
            *point = object->vertices[index];
            return sOK;
        }

        ErrCode SetVertex(int index, Point3d point) override
        {
            if (index < 0) return eFAIL;
            if (index >= static_cast<int>(object->vertices.size())) object->vertices.resize(index + 1, point);
            object->vertices[index] = point;
            return sOK;
        }

        int GetVertexNumber() override { return static_cast<int>(object->vertices.size()); }

        // The path's length along its straight segments (the stand-in's connectors have no arcs).
        double GetLength() override
        {
            double length = 0;
            for (size_t i = 1; i < object->vertices.size(); ++i)
            {
                Point3d a = object->vertices[i - 1], b = object->vertices[i];
                length += std::sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z));
            }
            return length;
        }

        bool IsCurved() override { return false; }

        ErrCode InsertVertexAt(int index, Point3d vertex) override
        {
            if (index < 0 || index > static_cast<int>(object->vertices.size())) return eFAIL;
            object->vertices.insert(object->vertices.begin() + index, vertex);
            return sOK;
        }
    };

    struct WoConnectorPart : Part<WoConnector>
    {
        void* ConnectorController() override;
        void* ConnectorControllerSimplified() override;
    };

    // The data record's calls go to the add-in's DsData of the object.
    struct DoDrivePart : Part<DoDrive>
    {
        bool InitDs(ArxString* dataName, int versionId) override
        {
            return DsData<bool (*)(void*, ArxString*, int)>(1)(object->DsDataPtr(), dataName, versionId);
        }

        bool IsInit() override { return DsData<bool (*)(void*)>(0)(object->DsDataPtr()); }

        // The add-in hands its name back as a native wide string of the marshaller's allocation, freed here.
        void GetDataName(ArxString* name) override
        {
            auto text = DsData<char16_t* (*)(void*)>(3)(object->DsDataPtr());
            name->data->value = FromWide(text);
            std::free(text);
        }

        short GetVersionId() override { return static_cast<short>(DsData<int (*)(void*)>(2)(object->DsDataPtr())); }

        HandleId* GetParentId(HandleId* result) override
        {
            *result = DsData<HandleId (*)(void*)>(7)(object->DsDataPtr());
            return result;
        }

        void SetParentId(HandleId parent) override { DsData<void (*)(void*, HandleId)>(8)(object->DsDataPtr(), parent); }
        bool IsModified() override { return DsData<bool (*)(void*)>(4)(object->DsDataPtr()); }
        void ReleaseModified() override { DsData<void (*)(void*)>(6)(object->DsDataPtr()); }
        void* GetDsData() override { return object->DsDataPtr(); }
    };

    // The wise-object properties go to the add-in's controller of the object.
    struct WoWiseObjectPart : Part<WoWiseObject>
    {
        void* C() const { return object->controller; }
        ObjectId* GetCompositOwner(ObjectId* result) override
        {
            *result = Controller<ObjectId (*)(void*)>(4)(C());
            return result;
        }
        void SetCompositOwner(ObjectId* ownerId) override { Controller<void (*)(void*, ObjectId)>(5)(C(), *ownerId); }
        int IsIndependent() override { return Controller<bool (*)(void*)>(6)(C()) ? 1 : 0; }
        void SetIndependence(int mode) override { Controller<void (*)(void*, bool)>(7)(C(), mode != 0); }
        void SetUgoId(ObjectId id, bool changeOrigId) override { Controller<void (*)(void*, ObjectId, bool)>(8)(C(), id, changeOrigId); }
        ObjectId* GetUgoId(ObjectId* result) override
        {
            *result = Controller<ObjectId (*)(void*)>(9)(C());
            return result;
        }
        ObjectId* GetOrigUgoId(ObjectId* result) override
        {
            *result = Controller<ObjectId (*)(void*)>(10)(C());
            return result;
        }
        void SetOrigUgoId(ObjectId id) override { Controller<void (*)(void*, ObjectId)>(11)(C(), id); }
        bool AllowOrientation() override { return Controller<bool (*)(void*)>(12)(C()); }
        void SetAllowOrientation(bool mode) override { Controller<void (*)(void*, bool)>(13)(C(), mode); }
        int IsVolumeIncut() override { return Controller<bool (*)(void*)>(14)(C()) ? 1 : 0; }
        void SetVolumeIncut(int value) override { Controller<void (*)(void*, bool)>(15)(C(), value != 0); }
        void HighlightObject(int color) override { Controller<void (*)(void*, int)>(16)(C(), color); }
        void UnhighlightObject() override { Controller<void (*)(void*)>(17)(C()); }
        void SetScaleFactor(double factor) override { Controller<void (*)(void*, double)>(18)(C(), factor); }
        double GetScaleFactor() override { return Controller<double (*)(void*)>(19)(C()); }
        void SetAcadUnit(double unit) override { Controller<void (*)(void*, double)>(20)(C(), unit); }
        double GetAcadUnit() override { return Controller<double (*)(void*)>(21)(C()); }
        void SetObjectDepositId(int depId) override { Controller<void (*)(void*, int)>(22)(C(), depId); }
        int GetObjectDepositId() override { return Controller<int (*)(void*)>(23)(C()); }
        void SetWoType(int type) override { Controller<void (*)(void*, int)>(24)(C(), type); }
        int GetWoType() override { return Controller<int (*)(void*)>(25)(C()); }
        void SetWoClassType(int type) override { Controller<void (*)(void*, int)>(26)(C(), type); }
        int GetWoClassType() override { return Controller<int (*)(void*)>(27)(C()); }
        void SetWoPourposeType(int type) override { Controller<void (*)(void*, int)>(28)(C(), type); }
        int GetWoPourposeType() override { return Controller<int (*)(void*)>(29)(C()); }
        bool IsSoftGripMode() override { return Controller<bool (*)(void*)>(30)(C()); }
        // These two are marshalled as four-byte booleans by the add-in.
        void* GetWoView3DParts() override;
        void* GetWoView3DPartsSimplified() override;
        bool GetPermanent3DMode() override { return Controller<int (*)(void*)>(31)(C()) != 0; }
        void SetPermanent3DMode(bool mode) override { Controller<void (*)(void*, int)>(32)(C(), mode ? 1 : 0); }
    };

    struct WoDrivePart : Part<WoDrive>
    {
        void* GetWo() override;
        // The object's data record takes the layout of that data type (its current version).
        ErrCode SetDataType(ArxString* name) override;
        void* GetDoDrive() override;
        void SetVisible(bool mode) override { object->visible = mode; }
        bool IsVisible() override { return object->visible; }
        void SetWoLayer(ArxString* name) override { object->layer = name->data->value; }
        void GetWoLayer(ArxString* name) override { name->data->value = object->layer; }
        // Where the object stands: the first vertex of a contour, an element's centre.
        ErrCode GetWoPosition(Point3d* pos) override
        {
            *pos = object->vertices.empty() ? object->center : object->vertices.front();
            return sOK;
        }
        // The object's changes made between these two are shown at once at the end; the drawing in memory has no view
        // to redraw, so the update always ends done. An update of the 3D view (AcadNodeUpdateMode's Mode3D bit) builds
        // it anew: the views added before its end are the object's.
        void BeginUpdate(int updateMode) override
        {
            if ((updateMode & 2) != 0) object->views.clear();
        }
        bool EndUpdate() override { return true; }
    };

    void* WoElementPart::ElementData() { return object->elementData; }
    void* WoElementPart::ElementDataSimplified() { return object->elementData; }
    void* WoContourPart::ContourData() { return object->contourData; }
    void* WoContourPart::ContourDataSimplified() { return object->contourData; }
    void* WoConnectorPart::ConnectorController() { return object->connectorData; }
    void* WoConnectorPart::ConnectorControllerSimplified() { return object->connectorData; }
    void* WoWiseObjectPart::GetWoView3DParts() { return object->view3D; }
    void* WoWiseObjectPart::GetWoView3DPartsSimplified() { return object->view3D; }
    void* WoDrivePart::GetWo() { return object->wise; }
    void* WoDrivePart::GetDoDrive() { return object->doDrive; }
    ErrCode WoDrivePart::SetDataType(ArxString* name)
    {
        return object->doDrive->InitDs(name, -1) ? sOK : eFAIL;
    }

    template <typename P>
    P* MakePart(DrawingObject* object)
    {
        auto part = new P();
        part->object = object;
        return part;
    }
}

DrawingObject::DrawingObject()
    : drive(MakePart<WoDrivePart>(this)), wise(MakePart<WoWiseObjectPart>(this)), doDrive(MakePart<DoDrivePart>(this)),
      contour(MakePart<WoContourPart>(this)), view3D(MakePart<WoView3DPartsPart>(this)), contourData(MakePart<WoContourDataPart>(this)),
      element(MakePart<WoElementPart>(this)), elementData(MakePart<WoElementDataPart>(this)),
      textElement(MakePart<WoTextElementPart>(this)), connector(MakePart<WoConnectorPart>(this)),
      connectorData(MakePart<WoConnectorDataPart>(this))
{
}

namespace
{
    bool Alive(DrawingObject* object) { return object != nullptr && !object->erased; }

    // IAcadWoWrapDrive: the add-in's handle on one object of the drawing at a time. It is bound to an object by creating
    // it, by its global id (WrapWorkWith) or by opening its id; its parts are those of the bound object.
    struct AcadWoWrapDrive
    {
        virtual ErrCode WrapWorkWith(GlobalId id) = 0;
        virtual ErrCode CreateWo(int woType, int woClassType, int depId, ObjectId viewId, ObjectId ownerId) = 0;
        virtual ErrCode DeleteWo() = 0;
        virtual ErrCode DrawWo(ObjectId id) = 0;
        virtual ErrCode DeleteWoById(ObjectId woId) = 0;
        virtual ErrCode Open(ObjectId id) = 0;
        virtual ErrCode Open() = 0;
        virtual ErrCode Close() = 0;
        virtual GlobalId* WrapGetObjId(GlobalId* result) = 0;
        virtual ObjectId* WrapGetOldId(ObjectId* result) = 0;
        virtual void* GetWoDrive() = 0;
        virtual void* GetDoDrive() = 0;
        SLOT(12, "IAcadWoWrapDrive.GetWoLinks")
        virtual void* GetWoConnector() = 0;
        virtual void* GetWoElement() = 0;
        SLOT(15, "IAcadWoWrapDrive.GetWoNode")
        SLOT(16, "IAcadWoWrapDrive.GetWoTrunk")
        SLOT(17, "IAcadWoWrapDrive.GetWoComplex")
        SLOT(18, "IAcadWoWrapDrive.GetWoCircleText")
        virtual void* GetWoTextElement() = 0;
        SLOT(20, "IAcadWoWrapDrive.GetWoRegionElement")
        SLOT(21, "IAcadWoWrapDrive.GetWoTextTable")
        virtual void* GetWoContour() = 0;
        SLOT(23, "IAcadWoWrapDrive.GetWoTextNote")
        SLOT(24, "IAcadWoWrapDrive.GetWoAttribute")
        SLOT(25, "IAcadWoWrapDrive.GetWoDotField")
        SLOT(26, "IAcadWoWrapDrive.GetWoBlockObject")
        virtual void SetDb() = 0;
        virtual void RemDb() = 0;
    };

    struct AcadWoWrapDriveStandIn : AcadWoWrapDrive
    {
        DrawingObject* bound = nullptr;

        ErrCode WrapWorkWith(GlobalId id) override
        {
            bound = Drawing_Find(HandleId{ id.low, id.high }, id.paperId);
            if (bound != nullptr && bound->isData) bound = nullptr;
            return bound != nullptr ? sOK : eNotFound;
        }

        // A new object of the current drawing: the add-in's controller is made for it and given its type, class,
        // deposit and symbol (the view id); the owner is the drawing's model space.
        ErrCode CreateWo(int woType, int woClassType, int depId, ObjectId viewId, ObjectId) override
        {
            auto create = reinterpret_cast<void* (*)(void*, void*)>(woFactoryDelegatesTable.functions[0]);
            if (create == nullptr) return eFAIL;
            auto object = new DrawingObject();
            object->handle = HandleId{ nextHandle++, 0 };
            object->paperId = currentPaper;
            object->controller = create(object, object);
            object->wise->SetWoType(woType);
            object->wise->SetWoClassType(woClassType);
            object->wise->SetObjectDepositId(depId);
            if (viewId.id != nullptr) object->wise->SetUgoId(viewId, true);
            objects.push_back(object);
            bound = object;
            return sOK;
        }

        ErrCode DeleteWo() override { return Alive(bound) ? static_cast<ErrCode>(Drawing_Erase(bound)) : eFAIL; }

        // Drawing an object is the user's placing it in the drawing: the point typed at the command line is where it
        // stands (an element's centre); Enter or no answer ends the placing cancelled.
        ErrCode DrawWo(ObjectId id) override
        {
            auto object = id.id != nullptr ? Drawing_FromId(id) : bound;
            if (!Alive(object)) return eFAIL;
            Point3d point;
            if (CommandLine_GetPoint(u"Insertion point:", &point) != sOK) return eUserCancel;
            object->center = point;
            return sOK;
        }

        // A data object is no wise object: this wrapper neither erases nor opens one.
        ErrCode DeleteWoById(ObjectId woId) override
        {
            auto object = Drawing_FromId(woId);
            return object != nullptr && !object->isData ? static_cast<ErrCode>(Drawing_Erase(object)) : eFAIL;
        }

        ErrCode Open(ObjectId id) override
        {
            auto object = Drawing_FromId(id);
            if (object == nullptr || object->isData) return eFAIL;
            bound = object;
            return Open();
        }

        ErrCode Open() override
        {
            if (!Alive(bound)) return eFAIL;
            ++bound->openCount;
            return sOK;
        }

        ErrCode Close() override
        {
            if (bound == nullptr || bound->openCount == 0) return eFAIL;
            --bound->openCount;
            return sOK;
        }

        GlobalId* WrapGetObjId(GlobalId* result) override
        {
            *result = bound != nullptr ? Drawing_GlobalId(bound) : GlobalId{};
            return result;
        }

        ObjectId* WrapGetOldId(ObjectId* result) override
        {
            *result = ObjectId{ bound };
            return result;
        }

        void* GetWoDrive() override { return Alive(bound) ? bound->drive : nullptr; }
        void* GetDoDrive() override { return Alive(bound) ? bound->doDrive : nullptr; }
        void* GetWoContour() override { return Alive(bound) ? bound->contour : nullptr; }
        void* GetWoConnector() override { return Alive(bound) ? bound->connector : nullptr; }
        void* GetWoElement() override { return Alive(bound) ? bound->element : nullptr; }
        void* GetWoTextElement() override { return Alive(bound) ? bound->textElement : nullptr; }

        // The wrapper works on the current drawing's database, which the stand-in never swaps.
        void SetDb() override {}
        void RemDb() override {}
    };

    // IAcadDoWrapDrive: the add-in's handle on one data object of the drawing at a time (the CAD's named objects of a
    // dictionary: a name in a deposit, or unnamed). It is bound by creating one, by its global id, by its name and
    // deposit, or by opening its id; its data record is the add-in's DsData, made by the add-in's factory.
    struct AcadDoWrapDrive
    {
        virtual ErrCode WrapWorkWith(ArxString* doName, ArxString* depName) = 0;
        virtual ErrCode WrapWorkWith(GlobalId id) = 0;
        virtual GlobalId* WrapGetObjId(GlobalId* result) = 0;
        SLOT(3, "IAcadDoWrapDrive.WrapGetOldId")
        virtual ErrCode CreateDo(const wchar16* typeName, const wchar16* doName, const wchar16* depName) = 0;
        virtual ErrCode DeleteDo() = 0;
        virtual ErrCode DeleteDoById(ObjectId woId) = 0;
        virtual ErrCode Open(ObjectId id) = 0;
        virtual ErrCode Open() = 0;
        virtual ErrCode Close() = 0;
        virtual ObjectId* GetId(ObjectId* result) = 0;
        virtual void* GetDoDrive() = 0;
        virtual void SetDb() = 0;
        virtual void RemDb() = 0;
    };

    bool LiveData(DrawingObject* object) { return Alive(object) && object->isData; }

    // The live data object of that name in that deposit of the current paper (null for none; an unnamed one has none).
    DrawingObject* NamedData(const std::u16string& doName, const std::u16string& depName)
    {
        if (doName.empty()) return nullptr;
        for (auto object : objects)
        {
            if (LiveData(object) && object->paperId == currentPaper && object->doName == doName && object->depName == depName) return object;
        }
        return nullptr;
    }

    struct AcadDoWrapDriveStandIn : AcadDoWrapDrive
    {
        DrawingObject* bound = nullptr;

        ErrCode WrapWorkWith(ArxString* doName, ArxString* depName) override
        {
            bound = NamedData(doName->data->value, depName->data->value);
            return bound != nullptr ? sOK : eNotFound;
        }

        ErrCode WrapWorkWith(GlobalId id) override
        {
            bound = Drawing_Find(HandleId{ id.low, id.high }, id.paperId);
            if (bound != nullptr && !bound->isData) bound = nullptr;
            return bound != nullptr ? sOK : eNotFound;
        }

        GlobalId* WrapGetObjId(GlobalId* result) override
        {
            *result = bound != nullptr ? Drawing_GlobalId(bound) : GlobalId{};
            return result;
        }

        // A new data object of the current drawing with its data record of that type (its current version); a name
        // already taken in its deposit, or a type the add-in does not know, makes none.
        ErrCode CreateDo(const wchar16* typeName, const wchar16* doName, const wchar16* depName) override
        {
            auto create = reinterpret_cast<void* (*)(void*)>(woFactoryDelegatesTable.functions[1]);
            if (create == nullptr) return eFAIL;
            if (NamedData(FromWide(doName), FromWide(depName)) != nullptr) return eAlreadyExist;
            auto object = new DrawingObject();
            object->isData = true;
            object->paperId = currentPaper;
            object->doName = FromWide(doName);
            object->depName = FromWide(depName);
            object->dsData = create(object);
            ArxStringData data(FromWide(typeName));
            ArxString type{ &data };
            if (!object->doDrive->InitDs(&type, -1))
            {
                reinterpret_cast<void (*)(void*)>(woFactoryDelegatesTable.functions[2])(object->dsData);
                delete object;
                return eFAIL;
            }
            object->handle = HandleId{ nextHandle++, 0 };
            objects.push_back(object);
            bound = object;
            return sOK;
        }

        ErrCode DeleteDo() override { return LiveData(bound) ? static_cast<ErrCode>(Drawing_Erase(bound)) : eFAIL; }

        ErrCode DeleteDoById(ObjectId woId) override
        {
            auto object = Drawing_FromId(woId);
            return LiveData(object) ? static_cast<ErrCode>(Drawing_Erase(object)) : eFAIL;
        }

        ErrCode Open(ObjectId id) override
        {
            auto object = Drawing_FromId(id);
            if (!LiveData(object)) return eFAIL;
            bound = object;
            return Open();
        }

        ErrCode Open() override
        {
            if (!LiveData(bound)) return eFAIL;
            ++bound->openCount;
            return sOK;
        }

        ErrCode Close() override
        {
            if (bound == nullptr || bound->openCount == 0) return eFAIL;
            --bound->openCount;
            return sOK;
        }

        ObjectId* GetId(ObjectId* result) override
        {
            *result = ObjectId{ LiveData(bound) ? bound : nullptr };
            return result;
        }

        void* GetDoDrive() override { return LiveData(bound) ? bound->doDrive : nullptr; }

        void SetDb() override {}
        void RemDb() override {}
    };
}

// The drawing's paper: the open project's paper once the host opens one.
CW_EXPORT void Drawing_SetPaper(int paperId) { currentPaper = paperId; }

CW_EXPORT void* Drawing_NewWoWrapper() { return static_cast<AcadWoWrapDrive*>(new AcadWoWrapDriveStandIn()); }

CW_EXPORT void Drawing_DeleteWoWrapper(void* wrapper) { delete static_cast<AcadWoWrapDriveStandIn*>(static_cast<AcadWoWrapDrive*>(wrapper)); }

CW_EXPORT void* Drawing_NewDoWrapper() { return static_cast<AcadDoWrapDrive*>(new AcadDoWrapDriveStandIn()); }

CW_EXPORT void Drawing_DeleteDoWrapper(void* wrapper) { delete static_cast<AcadDoWrapDriveStandIn*>(static_cast<AcadDoWrapDrive*>(wrapper)); }

CW_EXPORT bool Drawing_IsData(DrawingObject* object) { return object->isData; }

CW_EXPORT DrawingObject* Drawing_Find(HandleId handle, int paperId)
{
    for (auto object : objects)
    {
        if (!object->erased && object->handle.low == handle.low && object->handle.high == handle.high && object->paperId == paperId) return object;
    }
    return nullptr;
}

CW_EXPORT DrawingObject* Drawing_FromId(ObjectId id)
{
    for (auto object : objects)
    {
        if (object == id.id) return object->erased ? nullptr : object;
    }
    return nullptr;
}

CW_EXPORT int Drawing_List(int paperId, int depId, GlobalId* ids, int capacity)
{
    int count = 0;
    for (auto object : objects)
    {
        if (object->erased || object->isData || (paperId != 0 && object->paperId != paperId)) continue;
        if (depId != -1 && object->wise->GetObjectDepositId() != depId) continue;
        if (ids != nullptr && count < capacity) ids[count] = Drawing_GlobalId(object);
        ++count;
    }
    return count;
}

namespace
{
    // A point inside a contour's polygon in the plan: an odd number of its edges cross the ray from the point along +x.
    bool Inside(const std::vector<Point3d>& v, const Point3d* point)
    {
        bool inside = false;
        for (std::size_t i = 0, j = v.size() - 1; i < v.size(); j = i++)
        {
            if ((v[i].y > point->y) != (v[j].y > point->y)
                && point->x < (v[j].x - v[i].x) * (point->y - v[i].y) / (v[j].y - v[i].y) + v[i].x)
            {
                inside = !inside;
            }
        }
        return inside;
    }

    bool InPlan(DrawingObject* object) { return !object->erased && !object->isData && object->paperId == currentPaper; }
}

// The object a point picks, as the CAD finds it under its pick box in the plan (heights left out): of the current
// paper's live objects, the last made element whose insertion point lies within the tolerance, else the last made
// contour that contains the point; null for none.
CW_EXPORT DrawingObject* Drawing_At(const Point3d* point, double tolerance)
{
    DrawingObject* contour = nullptr;
    for (auto it = objects.rbegin(); it != objects.rend(); ++it)
    {
        auto object = *it;
        if (!InPlan(object)) continue;
        const auto& v = object->vertices;
        if (v.empty())
        {
            if (std::fabs(object->center.x - point->x) <= tolerance && std::fabs(object->center.y - point->y) <= tolerance) return object;
            continue;
        }
        if (contour == nullptr && Inside(v, point)) contour = object;
    }
    return contour;
}

// The closed outline around a point of the plan, as the CAD traces the boundary of the area the point lies in: of the
// current paper's live contours that contain it, the one of least area (the innermost); null for none.
CW_EXPORT DrawingObject* Drawing_Around(const Point3d* point)
{
    DrawingObject* around = nullptr;
    double least = 0;
    for (auto object : objects)
    {
        if (!InPlan(object) || object->vertices.size() < 3 || !Inside(object->vertices, point)) continue;
        double area = object->contourData->GetArea();
        if (around == nullptr || area < least)
        {
            around = object;
            least = area;
        }
    }
    return around;
}

CW_EXPORT int Drawing_Vertices(DrawingObject* object, const Point3d** points)
{
    *points = object->vertices.data();
    return static_cast<int>(object->vertices.size());
}

CW_EXPORT GlobalId Drawing_GlobalId(DrawingObject* object) { return GlobalId{ object->handle.low, object->handle.high, object->paperId }; }

CW_EXPORT int Drawing_Type(DrawingObject* object) { return object->isData ? 0 : object->wise->GetWoType(); }

CW_EXPORT int Drawing_Erase(DrawingObject* object)
{
    if (object->erased) return eFAIL;
    object->erased = true;
    return sOK;
}

CW_EXPORT void* Drawing_WoDrive(DrawingObject* object) { return object->drive; }

CW_EXPORT void Drawing_SetVertices(DrawingObject* object, const Point3d* points, int count)
{
    object->vertices.assign(points, points + count);
}

CW_EXPORT void Drawing_Highlight(DrawingObject* object, int color) { object->highlight = color; }

// The add-in's wrappers of the host's objects (CadInteropObject/CadInteropEntity) call these with the object the
// controller was made for. The stand-in has no open modes to check: an object there is readable and writable.
CW_EXPORT void CadObject_AssertWrite(DrawingObject*) {}

CW_EXPORT void CadObject_AssertRead(DrawingObject*) {}

CW_EXPORT ObjectId CadObject_ObjectId(DrawingObject* object) { return ObjectId{ object }; }

CW_EXPORT ObjectId CadObject_GetIdByHandle(DrawingObject* object, HandleId handle)
{
    return ObjectId{ Drawing_Find(handle, object->paperId) };
}

// The host's own listing of its drawing (not an entry point of the add-in): every object it holds in the order made,
// erased ones too (a drawing keeps an erased object, marked so, until it is saved), with its handle, the type and
// deposit its controller holds, and whether it is erased.
CW_EXPORT int CadHost_getObjectCount() { return static_cast<int>(objects.size()); }

CW_EXPORT unsigned int CadHost_getObjectHandle(int index) { return objects.at(index)->handle.low; }

CW_EXPORT int CadHost_getObjectType(int index) { return Drawing_Type(objects.at(index)); }

CW_EXPORT int CadHost_getObjectDeposit(int index) { return objects.at(index)->isData ? 0 : objects.at(index)->wise->GetObjectDepositId(); }

CW_EXPORT int CadHost_isObjectErased(int index) { return objects.at(index)->erased ? 1 : 0; }

// Where a live object stands, for the listing: a contour's vertices (their count, 0 for an element), and an element's
// centre.
CW_EXPORT int CadHost_getObjectVertexCount(int index) { return static_cast<int>(objects.at(index)->vertices.size()); }

CW_EXPORT void CadHost_getObjectVertex(int index, int vertex, Point3d* pos) { *pos = objects.at(index)->vertices.at(vertex); }

CW_EXPORT void CadHost_getObjectCenter(int index, Point3d* pos) { *pos = objects.at(index)->center; }

// A data object in the listing: whether the object is one, the handle of the object it belongs to (its data record's
// parent, 0 for none), the type of its data record (read back from it), its name and its deposit (empty for an unnamed
// one). The texts stay valid until the next call.
CW_EXPORT int CadHost_isDataObject(int index) { return objects.at(index)->isData ? 1 : 0; }

CW_EXPORT unsigned int CadHost_getDataObjectParent(int index)
{
    HandleId parent{};
    return objects.at(index)->doDrive->GetParentId(&parent)->low;
}

CW_EXPORT const wchar16* CadHost_getDataObjectText(int index, int part)
{
    static std::u16string text;
    auto object = objects.at(index);
    if (part == 0)
    {
        ArxStringData data;
        ArxString name{ &data };
        object->doDrive->GetDataName(&name);
        text = data.value;
    }
    else
    {
        text = part == 1 ? object->doName : object->depName;
    }
    return text.c_str();
}

// A contour's rectangles in the listing: their count, the name of one and its corners (four).
CW_EXPORT int CadHost_getObjectRectCount(int index) { return static_cast<int>(objects.at(index)->rects.size()); }

CW_EXPORT const wchar16* CadHost_getObjectRectName(int index, int rect) { return objects.at(index)->rects.at(rect).name.c_str(); }

CW_EXPORT void CadHost_getObjectRectVertex(int index, int rect, int vertex, Point3d* pos) { *pos = objects.at(index)->rects.at(rect).points.at(vertex); }

// An object's 3D view in the listing: the number of views in it and the kind of one ("box", "line", "graphic" ...).
CW_EXPORT int CadHost_getObjectViewCount(int index) { return static_cast<int>(objects.at(index)->views.size()); }

CW_EXPORT const char* CadHost_getObjectView(int index, int view) { return objects.at(index)->views.at(view); }

// The colour an object is highlighted in, in the listing (0xRRGGBB; -1 for none).
CW_EXPORT int CadHost_getObjectHighlight(int index) { return objects.at(index)->highlight; }
