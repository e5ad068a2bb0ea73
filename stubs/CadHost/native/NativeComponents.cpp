// Stand-in for the native components of the CAD host's core (see CadHostNative.h), which AcrxCoreService_getIface
// hands out by the name of the add-in's [NativeComponent] interface. Each is a C++ object whose virtual methods lie
// in the vtable order in which the add-in's wrapper generator (MethodGenerator) calls them: the methods of the
// base interfaces first, then the interface's own, overloads of one name in reverse order ("mono ncad.exe --vtables"
// prints them). Only the methods the add-in calls are written; a slot before them that it does not call is a
// placeholder (SLOT) that says so on the error output and answers 0.
#include "CadHostNative.h"
#include <algorithm>
#include <cstdio>
#include <cctype>
#include <cmath>
#include <deque>
#include <vector>

namespace
{
    std::u16string ToU16(const char* text)
    {
        std::u16string result;
        for (; *text != 0; ++text)
        {
            result.push_back(static_cast<char16_t>(static_cast<unsigned char>(*text)));
        }
        return result;
    }

    // The module-component part that every stand-in component shares: its name, nothing more it supports.
    template <typename Interface>
    struct Component : Interface
    {
        const char* name;
        explicit Component(const char* componentName) : name(componentName) {}
        void GetComponentModuleName(ArxString* result) override { result->data->value = u"CwCenterCore"; }
        void GetComponentName(ArxString* result) override { result->data->value = ToU16(name); }
        ErrCode GetComponentSupportIfaces(void*) override { return eNOINTERFACE; }
        ErrCode Initialize() override { return sOK; }
        void* GetIfaceByName(ArxString*) override { return nullptr; }
    };

    // ICwProtectionManager: the host's licence protection. The stand-in is an unlicensed host: no key is found,
    // so the licence check (IsLcm) fails, and protecting the application records that it runs unlicensed.
    struct CwProtectionManager : WlAppModuleComponent
    {
        virtual bool IsLcm() = 0;
        virtual void ProtectPrisarixApp() = 0;
    };

    struct CwProtectionManagerStandIn : Component<CwProtectionManager>
    {
        CwProtectionManagerStandIn() : Component("CwProtectionManager") {}
        bool IsLcm() override { return false; }
        void ProtectPrisarixApp() override
        {
            std::fprintf(stderr, "CwProtectionManager: no licence key, the application runs unlicensed\n");
        }
    };

    // ICadCommandService: the host's command table. The add-in adds each command with the function the host calls
    // to run it; the host's command line (CadHost_runCommand) finds a command by name and calls that function.
    // As a CAD's command table does, a command is known by its group and its name: the same name may stand in
    // several groups (the group qualifies it), and the plain name runs the one registered last. A second command of
    // the same name in the same group is refused (the first stays).
    struct CadCommandService : WlAppModuleComponent
    {
        virtual void AddCommand(ArxString* groupName, ArxString* commandName, int flag, void (*function)()) = 0;
    };

    bool SameName(const std::u16string& left, const std::u16string& right);
    int CurrentPaperId();

    // The paper data the host keeps with a drawing: the paper's id, its drawing unit (millimetres in a unit) and paper
    // scale (1:scale), the paper's name in the project and its view. The stand-in's drawing is drawn in millimetres at
    // full scale and its paper has no name until the add-in sets them. A single setter leaves the unit or the scale as
    // it is when given one that is not positive; the whole record, written at once, takes the host's defaults for such
    // a one (1 mm a unit, 1:100). The scale to the unit is the scale divided by the unit.
    struct PaperData;
    struct PaperRecord
    {
        int paperId = 0;
        double cadUnit = 1.0;
        double scale = 1.0;
        std::u16string name;
        int viewId = 0;

        void Get(PaperData* data) const;
        void Set(const PaperData* data);
        void SetCadUnit(double value)
        {
            if (value > 0) cadUnit = value;
        }
        void SetScale(double value)
        {
            if (value > 0) scale = value;
        }
        double ScaleToUnit() const { return scale / cadUnit; }
    };

    // The paper data as the add-in exchanges it whole (Prisarix.Acad.PaperData, laid out as the wrapper generator lays it out: the
    // name a native string; for an out record the wrapper hands an empty one to fill).
    struct PaperData
    {
        int paperId;
        double acadUnit;
        double paperScale;
        ArxString paperName;
        int paperViewId;
    };

    void PaperRecord::Get(PaperData* data) const
    {
        data->paperId = paperId;
        data->acadUnit = cadUnit;
        data->paperScale = scale;
        data->paperName.data->value = name;
        data->paperViewId = viewId;
    }

    void PaperRecord::Set(const PaperData* data)
    {
        paperId = data->paperId;
        cadUnit = data->acadUnit > 0 ? data->acadUnit : 1.0;
        scale = data->paperScale > 0 ? data->paperScale : 100.0;
        name = data->paperName.data->value;
        viewId = data->paperViewId;
    }

    // The current drawing's paper data (the one drawing of the stand-in).
    PaperRecord& CurrentPaper();

    struct CadCommand
    {
        std::u16string group;
        std::u16string name;
        int flag;
        void (*function)();
    };

    struct CadCommandServiceStandIn : Component<CadCommandService>
    {
        std::vector<CadCommand> commands;
        CadCommandServiceStandIn() : Component("CadCommandService") {}
        void AddCommand(ArxString* groupName, ArxString* commandName, int flag, void (*function)()) override
        {
            for (const auto& command : commands)
            {
                if (SameName(command.group, groupName->data->value) && SameName(command.name, commandName->data->value))
                {
                    return;
                }
            }
            commands.push_back({ groupName->data->value, commandName->data->value, flag, function });
        }
    };

    // IEngProjectService: the host's project of drawings (papers). No project is open until the host's command line
    // opens one (CadHost_openProject, ncad's --project option): a plain project in a folder, kept in memory, whose one
    // paper is the current drawing (paper id 1, named as the drawing's file in that folder).
    struct EngProjectService : WlAppModuleComponent
    {
        virtual ErrCode OpenProject(ArxArray<ArxString>* fileNames) = 0;
        SLOT(6, "IEngProjectService.CloseProject")
        SLOT(7, "IEngProjectService.SaveProject")
        virtual bool IsProjectOpened() = 0;
        SLOT(9, "IEngProjectService.AddNewPaper")
        SLOT(10, "IEngProjectService.AddExistingPaper")
        SLOT(11, "IEngProjectService.RemPaper(int)")
        SLOT(12, "IEngProjectService.RemPaper(string)")
        virtual ErrCode GetPaperList(ArxArray<ArxString>* paperNames, ArxArray<int>* paperIds) = 0;
        virtual bool HasPaper(int paperId) = 0;
        virtual bool CheckCanOpenFile(ArxString* fileName) = 0;
        virtual int GetPaperId(ArxString* name) = 0;
        virtual void GetPaperName(int id, ArxString* name) = 0;
        SLOT(18, "IEngProjectService.ShowPaperInner")
        SLOT(19, "IEngProjectService.HidePaper")
        SLOT(20, "IEngProjectService.IsPaperVisible")
        virtual bool isCurrentPageInProject() = 0;
        SLOT(22, "IEngProjectService.IsQuiescentState")
        SLOT(23, "IEngProjectService.IsCurPaperPrisarix")
        SLOT(24, "IEngProjectService.IsClosePossible")
        virtual ErrCode GetPaperData(ArxString* paperName, PaperData* data) = 0;
        virtual ErrCode SetPaperData(ArxString* paperName, PaperData* data) = 0;
        SLOT(27, "IEngProjectService.GetPaperFormats")
        SLOT(28, "IEngProjectService.GetPaperFormat")
        virtual void ActivateCadWindowInner() = 0;
        virtual void* GetCadWindowHandle() = 0;
        virtual void LockProjectDocs() = 0;
        virtual void UnlockProjectDocs() = 0;
    };

    struct EngProjectServiceStandIn : Component<EngProjectService>
    {
        int lockCount = 0;
        bool opened = false;
        std::u16string folder;
        EngProjectServiceStandIn() : Component("EngProjectService") {}
        bool IsProjectOpened() override { return opened; }
        // The project's one paper: the current drawing's file in the project's folder.
        std::u16string PaperName() const { return folder + u"/Drawing1.dwg"; }
        bool HasPaper(int paperId) override { return opened && paperId == 1; }
        // The project's papers (the file of each and its id): the one paper while a project is open.
        ErrCode GetPaperList(ArxArray<ArxString>* paperNames, ArxArray<int>* paperIds) override
        {
            if (!opened) return eFAIL;
            for (int i = 0; i < paperNames->size; ++i) delete paperNames->data[i].data;
            delete[] paperNames->data;
            paperNames->data = new ArxString[1];
            paperNames->data[0].data = new ArxStringData{ PaperName() };
            paperNames->size = paperNames->maxSize = 1;
            delete[] paperIds->data;
            paperIds->data = new int[1]{ 1 };
            paperIds->size = paperIds->maxSize = 1;
            return sOK;
        }
        int GetPaperId(ArxString* name) override
        {
            return opened && (SameName(name->data->value, PaperName()) || SameName(name->data->value, u"Drawing1.dwg")) ? 1 : 0;
        }
        void GetPaperName(int id, ArxString* name) override { name->data->value = HasPaper(id) ? PaperName() : u""; }

        // A paper's data, read and written whole: "" names the current drawing (in a project or not), another name a
        // paper of the open project (its file, as GetPaperId takes it). The project's one paper is the current
        // drawing, so both are that drawing's paper data; a paper the project does not have is not found.
        PaperRecord* FindPaperData(ArxString* paperName)
        {
            if (paperName->data->value.empty() || GetPaperId(paperName) != 0) return &CurrentPaper();
            return nullptr;
        }
        ErrCode GetPaperData(ArxString* paperName, PaperData* data) override
        {
            auto paper = FindPaperData(paperName);
            if (paper == nullptr) return eNotFound;
            paper->Get(data);
            return sOK;
        }
        ErrCode SetPaperData(ArxString* paperName, PaperData* data) override
        {
            auto paper = FindPaperData(paperName);
            if (paper == nullptr) return eNotFound;
            paper->Set(data);
            return sOK;
        }
        // A drawing file the host can open is one that is there to read.
        bool CheckCanOpenFile(ArxString* fileName) override
        {
            std::FILE* file = std::fopen(ToUtf8(fileName->data->value).c_str(), "rb");
            if (file == nullptr) return false;
            std::fclose(file);
            return true;
        }

        // The engine's project of the drawings named: the stand-in's project is the one the host opens (its folder, the
        // current drawing its paper). The add-in's start opens it with no drawings, which leaves it as it is; drawings
        // named are not opened by the stand-in.
        ErrCode OpenProject(ArxArray<ArxString>* fileNames) override
        {
            if (fileNames != nullptr && fileNames->size > 0)
            {
                std::fprintf(stderr, "IEngProjectService.OpenProject of drawings is not in the CAD host stand-in\n");
                return eFAIL;
            }
            return sOK;
        }

        // The stand-in host has no window: the add-in's dialogs get no owner, and there is none to bring forward.
        void ActivateCadWindowInner() override {}
        void* GetCadWindowHandle() override { return nullptr; }

        // The current drawing is the open project's paper; with no project open it is in none.
        bool isCurrentPageInProject() override { return opened; }
        void LockProjectDocs() override { ++lockCount; }
        void UnlockProjectDocs() override
        {
            if (lockCount > 0) --lockCount;
        }
    };

    // ICwCadDocService: the host's documents. The stand-in has one drawing, which is the current one (in the open
    // project's folder once a project is open).
    struct CwCadDocService : WlAppModuleComponent
    {
        SLOT(5, "ICwCadDocService.OpenAcadDrawing")
        SLOT(6, "ICwCadDocService.CloseAcadDrawing")
        SLOT(7, "ICwCadDocService.ActivateAcadDrawing")
        SLOT(8, "ICwCadDocService.IsDrawningOpened(CadDatabasePtr)")
        SLOT(9, "ICwCadDocService.IsDrawningOpened(string)")
        SLOT(10, "ICwCadDocService.CloseCurrentDwg")
        SLOT(11, "ICwCadDocService.SaveCurrentDwgAs")
        virtual ErrCode GetCurrentDwg(ArxString* fileName) = 0;
        SLOT(13, "ICwCadDocService.IsQuiescentState(String)")
        virtual bool IsQuiescentState() = 0;
        SLOT(15, "ICwCadDocService.CreateCadDatabase(IntPtr, Boolean)")
        SLOT(16, "ICwCadDocService.CreateCadDatabase(Boolean, Boolean)")
        SLOT(17, "ICwCadDocService.GetDocLockWrp")
        SLOT(18, "ICwCadDocService.SaveAcadDrawing")
        SLOT(19, "ICwCadDocService.GetAcadDrawingBase")
        SLOT(20, "ICwCadDocService.IsDocumentSwitched")
        SLOT(21, "ICwCadDocService.WorkingDatabase")
        SLOT(22, "ICwCadDocService.CurDocument")
        SLOT(23, "ICwCadDocService.GetDoc")
        SLOT(24, "ICwCadDocService.RecordUndo")
        SLOT(25, "ICwCadDocService.IsApplicationContext")
        SLOT(26, "ICwCadDocService.AppContextNewDocument")
        SLOT(27, "ICwCadDocService.ExecuteInApplicationContext")
        SLOT(28, "ICwCadDocService.ZoomAll")
        SLOT(29, "ICwCadDocService.SetSwisoView")
        virtual bool IsModalSpace() = 0;
        SLOT(31, "ICwCadDocService.LockCurDoc")
        SLOT(32, "ICwCadDocService.UnlockCurDoc")
        virtual void SetCurDocVisualStyle(int visualStyle) = 0;
        SLOT(34, "ICwCadDocService.ActivateDrawingByDatabasePtr")
    };

    std::u16string CurrentDrawing();

    // The commands running now (the host's command line runs one at a time; a command may run another).
    int runningCommands = 0;

    struct CwCadDocServiceStandIn : Component<CwCadDocService>
    {
        // The drawing is idle (quiescent) while no command runs: between the commands of the host's command line.
        bool IsQuiescentState() override { return runningCommands == 0; }
        // The current drawing's visual style (CadVisualStyles), 2D wireframe until the add-in sets one.
        int visualStyle = 0;
        CwCadDocServiceStandIn() : Component("CwCadDocService") {}
        void SetCurDocVisualStyle(int style) override { visualStyle = style; }
        // The stand-in's drawing has its model space only (no layouts), so the user works in it.
        bool IsModalSpace() override { return true; }
        ErrCode GetCurrentDwg(ArxString* fileName) override
        {
            fileName->data->value = CurrentDrawing();
            return sOK;
        }
    };

    // IAcadHighlightManager: the objects the drawing shows highlighted, and the host's console (its command line), which
    // the stand-in writes to the output. The drawing keeps each highlighted object's colour; the stand-in has no view to
    // bring the objects into.
    struct AcadHighlightManager : WlAppModuleComponent
    {
        virtual ErrCode HighlightObjects(ArxArray<GlobalId>* ids, int r, int g, int b) = 0;
        virtual ErrCode HighlightObjectsWithOlds(ArxArray<GlobalId>* ids, int r, int g, int b) = 0;
        virtual ErrCode UnhighlightObjects() = 0;
        SLOT(8, "IAcadHighlightManager.WaitUserResponce")
        virtual void AcadConsolePrint(ArxString* prompt) = 0;
    };

    struct AcadHighlightManagerStandIn : Component<AcadHighlightManager>
    {
        std::vector<DrawingObject*> highlighted;
        AcadHighlightManagerStandIn() : Component("AcadHighlightManager") {}

        // These objects highlighted, in place of those highlighted before.
        ErrCode HighlightObjects(ArxArray<GlobalId>* ids, int r, int g, int b) override
        {
            UnhighlightObjects();
            return HighlightObjectsWithOlds(ids, r, g, b);
        }

        // These objects highlighted too (the drawing's objects among them, in the colour given).
        ErrCode HighlightObjectsWithOlds(ArxArray<GlobalId>* ids, int r, int g, int b) override
        {
            for (int i = 0; ids != nullptr && i < ids->size; ++i)
            {
                auto object = Drawing_Find(HandleId{ ids->data[i].low, ids->data[i].high }, ids->data[i].paperId);
                if (object == nullptr) continue;
                Drawing_Highlight(object, (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF));
                if (std::find(highlighted.begin(), highlighted.end(), object) == highlighted.end()) highlighted.push_back(object);
            }
            return sOK;
        }

        // No object highlighted any more.
        ErrCode UnhighlightObjects() override
        {
            for (auto object : highlighted) Drawing_Highlight(object, -1);
            highlighted.clear();
            return sOK;
        }

        void AcadConsolePrint(ArxString* prompt) override
        {
            std::printf("console: %s\n", ToUtf8(prompt->data->value).c_str());
            std::fflush(stdout);
        }
    };

    // IAcadCmdService: the host's command line as the add-in reaches it. A command line sent to it goes on the command
    // line's queue and runs after the command that sends it, as if typed at the command prompt (CommandLine_Send).
    struct AcadCmdService : WlAppModuleComponent
    {
        virtual ErrCode SendStringToExecute(const wchar16* text) = 0;
        SLOT(6, "IAcadCmdService.GetEnvironmentVariable")
        SLOT(7, "IAcadCmdService.TerminateSession")
        SLOT(8, "IAcadCmdService.SetJustCalledCmd")
        SLOT(9, "IAcadCmdService.GetAcadVersion")
    };

    struct AcadCmdServiceStandIn : Component<AcadCmdService>
    {
        AcadCmdServiceStandIn() : Component("AcadCmdService") {}
        ErrCode SendStringToExecute(const wchar16* text) override
        {
            CommandLine_Send(text);
            return sOK;
        }
    };

    // IWoAcsonGenerator: the axonometric view of the drawing and the axonometric schemes of its objects. Setting the
    // axonometric view turns the drawing's view to it, which the drawing keeps; the schemes are not in the stand-in.
    struct WoAcsonGenerator : WlAppModuleComponent
    {
        virtual ErrCode SetAcsonView() = 0;
        SLOT(6, "IWoAcsonGenerator.GenerateAcsonScheme(ObjectId[] objIds, ObjectId[] entIds)")
        SLOT(7, "IWoAcsonGenerator.GenerateAcsonScheme(ObjectId[] selSetIds)")
        SLOT(8, "IWoAcsonGenerator.GenerateAcsonScheme()")
    };

    struct WoAcsonGeneratorStandIn : Component<WoAcsonGenerator>
    {
        bool acsonView = false;
        WoAcsonGeneratorStandIn() : Component("WoAcsonGenerator") {}
        ErrCode SetAcsonView() override
        {
            acsonView = true;
            return sOK;
        }
    };

    // IAcadDBSetter: the stack of drawing databases the add-in sets in place of the current drawing's. The stand-in's
    // project has one paper, the current drawing: the add-in may set it (by its paper id) on the stack and take it off
    // again; while the stack is empty, or holds the current paper, the drawing worked on is the current one. Its other
    // methods answer that they are not in the stand-in.
    struct AcadDBSetter : WlAppModuleComponent
    {
        SLOT(5, "IAcadDBSetter.CopyDataBase")
        SLOT(6, "IAcadDBSetter.NewDataBase(String, IntPtr, Boolean)")
        SLOT(7, "IAcadDBSetter.NewDataBase(String, String, Boolean)")
        SLOT(8, "IAcadDBSetter.OpenDataBase")
        SLOT(9, "IAcadDBSetter.CloseDataBase")
        SLOT(10, "IAcadDBSetter.SaveDataBase")
        SLOT(11, "IAcadDBSetter.SetIndexToDataBase")
        SLOT(12, "IAcadDBSetter.GetIndexToDataBase")
        virtual ErrCode SetDataBase(int id) = 0;
        SLOT(14, "IAcadDBSetter.SetDataBase(String)")
        virtual ErrCode RemDataBase() = 0;
        virtual bool IsOpenedDB(int id) = 0;
        SLOT(17, "IAcadDBSetter.IsOpenedDB(String)")
        virtual bool IsCurrentDoc() = 0;
        SLOT(19, "IAcadDBSetter.GetCurrentPaperName")
        virtual int GetCurrentPaperId() = 0;
        SLOT(21, "IAcadDBSetter.GetCurrentDataBaseIndex")
        SLOT(22, "IAcadDBSetter.CheckDbStackOnEmpty")
        SLOT(23, "IAcadDBSetter.GetDB(String)")
        SLOT(24, "IAcadDBSetter.GetDB()")
        SLOT(25, "IAcadDBSetter.GetDBEx")
        SLOT(26, "IAcadDBSetter.BeginClose")
        SLOT(27, "IAcadDBSetter.CloseExAll(IntPtr)")
        SLOT(28, "IAcadDBSetter.CloseExAll()")
        SLOT(29, "IAcadDBSetter.CloseEx")
    };

    bool HasPaper(int paperId);

    struct AcadDBSetterStandIn : Component<AcadDBSetter>
    {
        std::vector<int> stack;
        AcadDBSetterStandIn() : Component("AcadDBSetter") {}

        // A paper of the open project goes on the stack; there is no other drawing to set.
        ErrCode SetDataBase(int id) override
        {
            if (!HasPaper(id)) return eNotFound;
            stack.push_back(id);
            return sOK;
        }

        ErrCode RemDataBase() override
        {
            if (stack.empty()) return eFAIL;
            stack.pop_back();
            return sOK;
        }

        // Whether the drawing of that paper is open: the current drawing's paper, or one set on the stack.
        bool IsOpenedDB(int id) override
        {
            return (id != 0 && id == CurrentPaperId()) || std::find(stack.begin(), stack.end(), id) != stack.end();
        }

        bool IsCurrentDoc() override { return stack.empty() || stack.back() == CurrentPaperId(); }
        // The paper worked on: the one set last on the stack, else the current drawing's (the open project's one
        // paper, id 1; none, 0, with no project open).
        int GetCurrentPaperId() override { return stack.empty() ? CurrentPaperId() : stack.back(); }
    };

    // ICwCadSelectionManager: the user's picks in the drawing. The stand-in host has no user at its drawing, but points
    // typed at its command line pick objects (CommandLine.cpp); with none left a pick ends cancelled with nothing
    // picked. The drawing's selection set (the objects picked before a command) is kept here, empty until the add-in
    // sets it.
    struct CwCadSelectionManager : WlAppModuleComponent
    {
        SLOT(5, "ICwCadSelectionManager.ZoomObjects")
        SLOT(6, "ICwCadSelectionManager.SelectEntity(keyWords)")
        SLOT(7, "ICwCadSelectionManager.SelectEntity")
        virtual ErrCode SelectEntitySet(ArxArray<void*>* ids, ArxString* prompt) = 0;
        SLOT(9, "ICwCadSelectionManager.SelectEntityOnLayer")
        SLOT(10, "ICwCadSelectionManager.SelectEntityInsidePolygon")
        SLOT(11, "ICwCadSelectionManager.SelectEntityOnScreen")
        virtual ErrCode SelectWo(ObjectId* id, ArxString* prompt) = 0;
        virtual ErrCode SelectWo(ObjectId* id) = 0;
        virtual ErrCode SelectWoSet(ArxArray<void*>* ids, ArxString* prompt, int cleanSS) = 0;
        virtual ErrCode SelectWoSet(ArxArray<void*>* ids) = 0;
        SLOT(16, "ICwCadSelectionManager.SelectWoInsidePolygon")
        virtual ErrCode SelectBlock(ObjectId* blkId, ObjectId* refId, ArxString* prompt) = 0;
        SLOT(18, "ICwCadSelectionManager.SelectBlock")
        virtual GlobalId* GetGlobalId(GlobalId* result, ObjectId id) = 0;
        virtual void GetGlobalIds(ArxArray<GlobalId>* globalIds, ArxArray<void*>* objIds) = 0;
        virtual ErrCode SelectCurve(ObjectId* curveId) = 0;
        virtual ErrCode SelectUserPoint(Point3d* prevPos, Point3d* pos, ArxString* prompt) = 0;
        virtual ErrCode SelectUserPoint(Point3d* pos, bool isOsnap, ArxString* prompt) = 0;
        virtual ErrCode SelectUserPoint(Point3d* pos, ArxString* prompt) = 0;
        virtual ErrCode SelectAngle(Point3d* pos, double* angle, ArxString* prompt) = 0;
        virtual ErrCode GetObjectsSs(ArxArray<void*>* ids) = 0;
        virtual ErrCode SetObjectsSs(ArxArray<void*>* ids) = 0;
        SLOT(28, "ICwCadSelectionManager.RefreshBlockReference")
        SLOT(29, "ICwCadSelectionManager.BreakUserInput")
        SLOT(30, "ICwCadSelectionManager.PauseUserInput")
    };

    struct CwCadSelectionManagerStandIn : Component<CwCadSelectionManager>
    {
        std::vector<void*> selectionSet;
        CwCadSelectionManagerStandIn() : Component("CwCadSelectionManager") {}

        static void Fill(ArxArray<void*>* ids, const std::vector<void*>& values)
        {
            delete[] ids->data;
            ids->data = values.empty() ? nullptr : new void*[values.size()];
            for (std::size_t i = 0; i < values.size(); ++i) ids->data[i] = values[i];
            ids->size = ids->maxSize = static_cast<int>(values.size());
        }

        // A set is picked a point at a time, the prompt asked again after each, until Enter ends it (eNone if it ends
        // empty); with no answer left the pick ends cancelled and nothing is picked.
        ErrCode SelectWoSet(ArxArray<void*>* ids, ArxString* prompt, int) override
        {
            std::vector<void*> picked;
            DrawingObject* object;
            ErrCode result;
            while ((result = CommandLine_PickObject(Text(prompt), &object)) == sOK)
            {
                if (std::find(picked.begin(), picked.end(), object) == picked.end()) picked.push_back(object);
            }
            if (result == eUserCancel) picked.clear();
            Fill(ids, picked);
            return result == eNone && !picked.empty() ? sOK : result;
        }

        // A set of the drawing's entities, picked as a set of objects is: every object of the stand-in's drawing is an
        // entity of the CAD's (it holds no plain CAD shapes besides them).
        ErrCode SelectEntitySet(ArxArray<void*>* ids, ArxString* prompt) override { return SelectWoSet(ids, prompt, 1); }

        // A block reference picked by the point typed, with the block it inserts. The stand-in's drawing holds no block
        // references (its objects are the add-in's wise objects), so an object picked there is refused and the prompt
        // asks again; the pick ends with none: Enter (eNone), or cancelled with no answer left.
        ErrCode SelectBlock(ObjectId* blkId, ObjectId* refId, ArxString* prompt) override
        {
            DrawingObject* object;
            ErrCode result;
            while ((result = CommandLine_PickObject(Text(prompt), &object)) == sOK)
            {
                std::printf("console: Object is not a block reference.\n");
                std::fflush(stdout);
            }
            *blkId = *refId = ObjectId{ nullptr };
            return result;
        }

        // One object, picked by the point typed: the drawing's object there; Enter picks none (eNone).
        ErrCode SelectWo(ObjectId* id, ArxString* prompt) override
        {
            DrawingObject* object;
            ErrCode result = CommandLine_PickObject(Text(prompt), &object);
            *id = ObjectId{ result == sOK ? object : nullptr };
            return result;
        }

        // A curve picked by the point typed: an object of the drawing drawn as a curve (a contour's outline); an element
        // there is no curve, and the prompt asks again. Enter picks none (eNone).
        ErrCode SelectCurve(ObjectId* curveId) override
        {
            DrawingObject* object;
            ErrCode result;
            const Point3d* points;
            while ((result = CommandLine_PickObject(u"Select curve:", &object)) == sOK && Drawing_Vertices(object, &points) < 2)
            {
                std::printf("console: Object is not a curve.\n");
                std::fflush(stdout);
            }
            *curveId = ObjectId{ result == sOK ? object : nullptr };
            return result;
        }

        static const wchar16* Text(ArxString* prompt)
        {
            return prompt != nullptr && prompt->data != nullptr ? prompt->data->value.c_str() : u"";
        }

        // A point or an angle is what is typed at the command line (CommandLine.cpp): with no answer left the prompt
        // shows and the pick ends cancelled; Enter gives no point (eNone).
        ErrCode SelectUserPoint(Point3d*, Point3d* pos, ArxString* prompt) override { return SelectUserPoint(pos, prompt); }
        ErrCode SelectUserPoint(Point3d* pos, bool, ArxString* prompt) override { return SelectUserPoint(pos, prompt); }
        ErrCode SelectUserPoint(Point3d* pos, ArxString* prompt) override
        {
            *pos = Point3d{};
            return CommandLine_GetPoint(Text(prompt), pos);
        }
        ErrCode SelectAngle(Point3d* pos, double* angle, ArxString* prompt) override
        {
            *angle = 0;
            return CommandLine_GetAngle(Text(prompt), pos, angle);
        }

        ErrCode SelectWo(ObjectId* id) override
        {
            ArxStringData text(u"Select object:");
            ArxString prompt{ &text };
            return SelectWo(id, &prompt);
        }

        // The global id (handle and paper) of an object of the drawing; an empty one for an id of no object.
        GlobalId* GetGlobalId(GlobalId* result, ObjectId id) override
        {
            auto object = Drawing_FromId(id);
            *result = object != nullptr ? Drawing_GlobalId(object) : GlobalId{};
            return result;
        }

        void GetGlobalIds(ArxArray<GlobalId>* globalIds, ArxArray<void*>* objIds) override
        {
            int count = objIds != nullptr && objIds->data != nullptr ? objIds->size : 0;
            delete[] globalIds->data;
            globalIds->data = count > 0 ? new GlobalId[count] : nullptr;
            for (int i = 0; i < count; ++i) GetGlobalId(&globalIds->data[i], ObjectId{ objIds->data[i] });
            globalIds->size = globalIds->maxSize = count;
        }

        ErrCode SelectWoSet(ArxArray<void*>* ids) override
        {
            ArxStringData text(u"Select objects:");
            ArxString prompt{ &text };
            return SelectWoSet(ids, &prompt, 1);
        }

        ErrCode GetObjectsSs(ArxArray<void*>* ids) override
        {
            Fill(ids, selectionSet);
            return sOK;
        }

        ErrCode SetObjectsSs(ArxArray<void*>* ids) override
        {
            selectionSet.assign(ids->data, ids->data + (ids->data != nullptr ? ids->size : 0));
            return sOK;
        }
    };

    // The host's one selection manager, whose picks its other components use.
    CwCadSelectionManagerStandIn& Selection();

    // IWoNodeChecker: not called at the start; each method says so when it is.
    struct WoNodeChecker : WlAppModuleComponent
    {
        SLOT(5, "IWoNodeChecker.CheckNodes(GlobalId[] ids)")
        SLOT(6, "IWoNodeChecker.CheckNodes(Boolean uniteConnectors)")
        SLOT(7, "IWoNodeChecker.AddNodeForCheck")
        SLOT(8, "IWoNodeChecker.AddNodeCloneForCheck")
        SLOT(9, "IWoNodeChecker.EnableNodeChecking")
    };

    struct WoNodeCheckerStandIn : Component<WoNodeChecker>
    {
        WoNodeCheckerStandIn() : Component("WoNodeChecker") {}
    };

    // IWoHLLinkerManager: not called at the start; each method says so when it is.
    struct WoHLLinkerManager : WlAppModuleComponent
    {
        SLOT(5, "IWoHLLinkerManager.MakeLink")
        SLOT(6, "IWoHLLinkerManager.MakeIncutLink")
        SLOT(7, "IWoHLLinkerManager.LinkToNode")
        SLOT(8, "IWoHLLinkerManager.UnlinkFromNode")
        SLOT(9, "IWoHLLinkerManager.UnlinkObject")
        SLOT(10, "IWoHLLinkerManager.UnlinkObjectNode")
    };

    struct WoHLLinkerManagerStandIn : Component<WoHLLinkerManager>
    {
        WoHLLinkerManagerStandIn() : Component("WoHLLinkerManager") {}
    };

    // ICwDatabaseInfo: the paper data of the drawing worked on (its paper's id, its view, its drawing unit and scale,
    // its name), a part at a time: the current drawing's paper data (PaperRecord), which IEngProjectService reads and
    // writes whole.
    struct CwDatabaseInfo : WlAppModuleComponent
    {
        SLOT(5, "ICwDatabaseInfo.GetPaperData")
        SLOT(6, "ICwDatabaseInfo.SetPaperData")
        virtual int GetPaperId() = 0;
        virtual int GetPaperViewId() = 0;
        virtual void SetPaperViewId(int value) = 0;
        virtual double GetPaperCadUnit() = 0;
        virtual void SetPaperCadUnit(double value) = 0;
        virtual double GetPaperScale() = 0;
        virtual void SetPaperScale(double value) = 0;
        virtual void GetPaperName(ArxString* name) = 0;
        virtual void SetPaperName(ArxString* value) = 0;
        virtual double GetPaperScaleToUnit() = 0;
    };

    struct CwDatabaseInfoStandIn : Component<CwDatabaseInfo>
    {
        CwDatabaseInfoStandIn() : Component("CwDatabaseInfo") {}
        int GetPaperId() override { return CurrentPaper().paperId; }
        int GetPaperViewId() override { return CurrentPaper().viewId; }
        void SetPaperViewId(int value) override { CurrentPaper().viewId = value; }
        double GetPaperCadUnit() override { return CurrentPaper().cadUnit; }
        void SetPaperCadUnit(double value) override { CurrentPaper().SetCadUnit(value); }
        double GetPaperScale() override { return CurrentPaper().scale; }
        void SetPaperScale(double value) override { CurrentPaper().SetScale(value); }
        void GetPaperName(ArxString* name) override { name->data->value = CurrentPaper().name; }
        void SetPaperName(ArxString* value) override { CurrentPaper().name = value->data->value; }
        double GetPaperScaleToUnit() override { return CurrentPaper().ScaleToUnit(); }
    };

    // IAcadEventChecker: the host's queue of the drawing's events that the add-in handles (connections made by moving
    // or copying objects onto others, copies, moves). The add-in has the queue checked when it wants the drawing brought
    // up to date after its own changes, and tells the host when its command has ended. The stand-in's drawing keeps no
    // links between objects and has no move or copy of its own, so nothing is ever queued: a check finds no event and
    // succeeds, and so does a command's end. The silent mode that the add-in sets for its unattended runs (the
    // auto-test) is kept as set and read back.
    struct AcadEventChecker : WlAppModuleComponent
    {
        SLOT(5, "IAcadEventChecker.BeginQState")
        virtual ErrCode CheckEvents() = 0;
        virtual ErrCode CommandEnded() = 0;
        SLOT(8, "IAcadEventChecker.ClearCopyEvent")
        SLOT(9, "IAcadEventChecker.ClearEventCollectorOnDrag")
        SLOT(10, "IAcadEventChecker.ClearWoConnectionEventData")
        SLOT(11, "IAcadEventChecker.CancelMoveEvent")
        SLOT(12, "IAcadEventChecker.AppendEventSink")
        SLOT(13, "IAcadEventChecker.RemoveEventSink")
        SLOT(14, "IAcadEventChecker.DirectCheckConnect")
        SLOT(15, "IAcadEventChecker.PreCheckConnect")
        SLOT(16, "IAcadEventChecker.IsTargedInApertureList")
        SLOT(17, "IAcadEventChecker.IsConnectionOccured")
        SLOT(18, "IAcadEventChecker.IsCopyEvent")
        SLOT(19, "IAcadEventChecker.BlockCheckEvents")
        virtual void SetSilentMode(bool silent) = 0;
        virtual bool IsSilentMode() = 0;
    };

    struct AcadEventCheckerStandIn : Component<AcadEventChecker>
    {
        bool silentMode = false;
        AcadEventCheckerStandIn() : Component("AcadEventChecker") {}
        ErrCode CheckEvents() override { return sOK; }
        ErrCode CommandEnded() override { return sOK; }
        void SetSilentMode(bool silent) override { silentMode = silent; }
        bool IsSilentMode() override { return silentMode; }
    };

    // IWoWrapFactory: the add-in's native wrappers of the drawing's wise objects and data objects (Drawing.cpp), one
    // made for each wrapper the add-in opens and destroyed when it is done with it.
    struct WoWrapFactory : WlAppModuleComponent
    {
        virtual void* CreateWoWrapper() = 0;
        virtual void* CreateDoWrapper() = 0;
        virtual void DestroyWoWrapper(void* wrapper) = 0;
        virtual void DestroyDoWrapper(void* wrapper) = 0;
        virtual bool IsWiseObject(GlobalId id) = 0;
        virtual bool IsDataObject(GlobalId id) = 0;
        SLOT(11, "IWoWrapFactory.CheckOnEmpty")
    };

    struct WoWrapFactoryStandIn : Component<WoWrapFactory>
    {
        WoWrapFactoryStandIn() : Component("WoWrapFactory") {}
        void* CreateWoWrapper() override { return Drawing_NewWoWrapper(); }
        void* CreateDoWrapper() override { return Drawing_NewDoWrapper(); }
        void DestroyWoWrapper(void* wrapper) override { Drawing_DeleteWoWrapper(wrapper); }
        void DestroyDoWrapper(void* wrapper) override { Drawing_DeleteDoWrapper(wrapper); }
        // An object of the drawing is a wise object or a data object.
        bool IsWiseObject(GlobalId id) override
        {
            auto object = Drawing_Find(HandleId{ id.low, id.high }, id.paperId);
            return object != nullptr && !Drawing_IsData(object);
        }
        bool IsDataObject(GlobalId id) override
        {
            auto object = Drawing_Find(HandleId{ id.low, id.high }, id.paperId);
            return object != nullptr && Drawing_IsData(object);
        }
    };

    // IEngWoFactory: the drawing's wise objects by id (Drawing.cpp).
    struct EngWoFactory : WlAppModuleComponent
    {
        SLOT(5, "IEngWoFactory.CreateWo")
        virtual ErrCode DeleteWo(int paperId, ObjectId id) = 0;
        SLOT(7, "IEngWoFactory.DrawWoMode")
        virtual ErrCode IsAliveWo(ObjectId id) = 0;
        virtual ErrCode IsAliveObject(ObjectId id) = 0;
        virtual void* GetWo(int paperId, ObjectId id) = 0;
        SLOT(11, "IEngWoFactory.ReleaseWo")
        virtual int GetWoType(ObjectId id) = 0;
        virtual ObjectId* GetIdByHandle(ObjectId* result, HandleId handle, ObjectId dbId) = 0;
        virtual HandleId* GetHandleById(HandleId* result, ObjectId objId) = 0;
        virtual GlobalId* GetVidByOid(GlobalId* result, ObjectId objId) = 0;
        SLOT(16, "IEngWoFactory.GetWoOwnerId")
        SLOT(17, "IEngWoFactory.GetWoMasterLevel")
        virtual bool IsWo(ObjectId id) = 0;
    };

    struct EngWoFactoryStandIn : Component<EngWoFactory>
    {
        EngWoFactoryStandIn() : Component("EngWoFactory") {}

        ErrCode DeleteWo(int, ObjectId id) override
        {
            auto object = Drawing_FromId(id);
            return object != nullptr ? static_cast<ErrCode>(Drawing_Erase(object)) : eFAIL;
        }

        ErrCode IsAliveWo(ObjectId id) override { return IsWo(id) ? sOK : sFALSE; }
        ErrCode IsAliveObject(ObjectId id) override { return Drawing_FromId(id) != nullptr ? sOK : sFALSE; }

        void* GetWo(int, ObjectId id) override { return IsWo(id) ? Drawing_WoDrive(Drawing_FromId(id)) : nullptr; }

        int GetWoType(ObjectId id) override
        {
            auto object = Drawing_FromId(id);
            return object != nullptr ? Drawing_Type(object) : 0;
        }

        // A handle of the current drawing (the database id names no other: the stand-in has one drawing).
        ObjectId* GetIdByHandle(ObjectId* result, HandleId handle, ObjectId) override
        {
            *result = ObjectId{ Drawing_Find(handle, CurrentPaperId()) };
            return result;
        }

        HandleId* GetHandleById(HandleId* result, ObjectId objId) override
        {
            auto object = Drawing_FromId(objId);
            auto id = object != nullptr ? Drawing_GlobalId(object) : GlobalId{};
            *result = HandleId{ id.low, id.high };
            return result;
        }

        GlobalId* GetVidByOid(GlobalId* result, ObjectId objId) override
        {
            auto object = Drawing_FromId(objId);
            *result = object != nullptr ? Drawing_GlobalId(object) : GlobalId{};
            return result;
        }

        bool IsWo(ObjectId id) override
        {
            auto object = Drawing_FromId(id);
            return object != nullptr && !Drawing_IsData(object);
        }
    };

    // IEngDoFactory: not called at the start; each method says so when it is.
    struct EngDoFactory : WlAppModuleComponent
    {
        SLOT(5, "IEngDoFactory.CreateDo")
        SLOT(6, "IEngDoFactory.DeleteDo")
        SLOT(7, "IEngDoFactory.IsAliveDo")
        SLOT(8, "IEngDoFactory.GetDo")
        SLOT(9, "IEngDoFactory.ReleaseDo")
        SLOT(10, "IEngDoFactory.GetOid")
        SLOT(11, "IEngDoFactory.CloneDo")
        SLOT(12, "IEngDoFactory.DeepCloneDo")
        SLOT(13, "IEngDoFactory.IsDataObject")
    };

    struct EngDoFactoryStandIn : Component<EngDoFactory>
    {
        EngDoFactoryStandIn() : Component("EngDoFactory") {}
    };

    // IWoBankCollection: the bank of the drawing's wise objects by paper: the objects the stand-in's drawing holds
    // (Drawing.cpp), erased ones left out; a kind (the objects' deposit id, their element type's id) of -1 is any.
    struct WoBankCollection : WlAppModuleComponent
    {
        SLOT(5, "IWoBankCollection.AddPaperBank")
        SLOT(6, "IWoBankCollection.RemPaperBank")
        SLOT(7, "IWoBankCollection.ResetBank")
        virtual ErrCode LoadBank() = 0;
        SLOT(9, "IWoBankCollection.LoadPaperBank")
        virtual ErrCode GetBankColl(ArxArray<GlobalId>* objIds, int depId) = 0;
        virtual ErrCode GetPaperColl(ArxArray<GlobalId>* objIds, int depId, int paperId) = 0;
        virtual ErrCode GetCurrentPaperObjects(ArxArray<GlobalId>* objIds) = 0;
        virtual ErrCode GetCurrentPaperObjects(ArxArray<GlobalId>* objIds, int depId) = 0;
    };

    struct WoBankCollectionStandIn : Component<WoBankCollection>
    {
        WoBankCollectionStandIn() : Component("WoBankCollection") {}
        // The drawing is in memory: there is nothing to load.
        ErrCode LoadBank() override { return sOK; }

        // The objects of one paper (0: every paper) of that kind.
        static ErrCode List(ArxArray<GlobalId>* objIds, int paperId, int depId)
        {
            int count = Drawing_List(paperId, depId, nullptr, 0);
            delete[] objIds->data;
            objIds->data = count > 0 ? new GlobalId[count] : nullptr;
            Drawing_List(paperId, depId, objIds->data, count);
            objIds->size = objIds->maxSize = count;
            return sOK;
        }

        ErrCode GetCurrentPaperObjects(ArxArray<GlobalId>* objIds) override { return List(objIds, CurrentPaperId(), -1); }
        ErrCode GetCurrentPaperObjects(ArxArray<GlobalId>* objIds, int depId) override { return List(objIds, CurrentPaperId(), depId); }
        ErrCode GetPaperColl(ArxArray<GlobalId>* objIds, int depId, int paperId) override { return List(objIds, paperId, depId); }
        // The bank's objects of one kind over all papers.
        ErrCode GetBankColl(ArxArray<GlobalId>* objIds, int depId) override { return List(objIds, 0, depId); }
    };

    // IWoAttributeManager: the notes and attributes that the host draws beside the drawing's objects. The stand-in
    // draws nothing: it keeps each note in memory (its id, the object it belongs to, its kind, template name and
    // lines, where it stands), hands out a new id for each, and answers for them as the callers ask.
    struct WoAttributeManager : WlAppModuleComponent
    {
        virtual ErrCode AddNoteAt(int noteType, ArxString* noteDataType, int arrowLineType, ArxArray<ArxString>* noteData,
                                  bool isAttribute, bool isLeft, Point3d* pos, Point3d* line, double noteShift) = 0;
        virtual ErrCode AddNote(int noteType, ArxString* noteDataType, int arrowLineType, ArxArray<ArxString>* noteData,
                                bool isAttribute, double noteShift) = 0;
        SLOT(7, "IWoAttributeManager.AddNote(WiseObjectType, GlobalId, Double)")
        SLOT(8, "IWoAttributeManager.AddAttribute")
        SLOT(9, "IWoAttributeManager.AddTextNote")
        SLOT(10, "IWoAttributeManager.EditTextAttribute")
        // A returned id comes back through the address the wrapper passes before the arguments (the wrapper generator's struct return).
        virtual GlobalId* CreateAttributeWrapper(GlobalId* result, double shift, bool useCurrentData, bool attributeBehavior) = 0;
        virtual ErrCode DrawAttribute(GlobalId attrObjId) = 0;
        virtual ErrCode SetNoteZ(GlobalId objId, GlobalId attrObjId) = 0;
        virtual ErrCode MakeAttributeAndElementLink(int woType, GlobalId attrObjId, GlobalId objId) = 0;
        virtual ErrCode DrawTextNote(GlobalId objId, GlobalId noteObjId) = 0;
        virtual ErrCode MakeTextNoteAndElemetLink(int woType, GlobalId objId, GlobalId noteObjId) = 0;
        virtual ErrCode SetNoteObjectZ(int mode) = 0;
        virtual int GetNoteObjectZ() = 0;
        virtual ErrCode GetObjectNotes(GlobalId objId, ArxArray<GlobalId>* objIds) = 0;
        virtual GlobalId* AddNoteToObjectAt(GlobalId* result, GlobalId objId, int noteType, ArxString* noteDataType, int arrowLineType,
                                           ArxArray<ArxString>* noteData, Point3d* pos, double shift) = 0;
        virtual GlobalId* AddNoteToObject(GlobalId* result, GlobalId objId, int noteType, ArxString* noteDataType, int arrowLineType,
                                         ArxArray<ArxString>* noteData, double shift) = 0;
        virtual ErrCode GetNoteDataType(GlobalId noteId, ArxString* name, int* noteDataType) = 0;
        virtual ErrCode GetNoteDataRect(GlobalId noteId, Point3d* cor1, Point3d* cor2) = 0;
        virtual ErrCode RefreshText(GlobalId noteId, int noteType, ArxArray<ArxString>* noteData) = 0;
        virtual ErrCode SetCurrentTextStyle(ArxString* textStyle, double textSize) = 0;
    };

    struct WoNote
    {
        GlobalId id;
        GlobalId owner;
        int noteType;
        std::u16string dataType;
        int arrowLineType;
        std::vector<std::u16string> lines;
        Point3d position;
        double textSize;
        bool drawn;
    };

    bool SameId(const GlobalId& left, const GlobalId& right)
    {
        return left.low == right.low && left.high == right.high && left.paperId == right.paperId;
    }

    std::vector<std::u16string> Lines(ArxArray<ArxString>* noteData)
    {
        std::vector<std::u16string> lines;
        for (int i = 0; noteData != nullptr && i < noteData->size; ++i)
        {
            lines.push_back(noteData->data[i].data != nullptr ? noteData->data[i].data->value : std::u16string());
        }
        return lines;
    }

    struct WoAttributeManagerStandIn : Component<WoAttributeManager>
    {
        std::vector<WoNote> notes;
        // The handles the stand-in gives its notes, counted down from the top so that they meet no handle of a drawing.
        unsigned int lastHandle = 0x7FFFFFFF;
        int noteObjectZ = 1;
        std::u16string textStyle = u"Standard";
        double textSize = 2.5;

        WoAttributeManagerStandIn() : Component("WoAttributeManager") {}

        WoNote* Find(const GlobalId& id)
        {
            for (auto& note : notes)
            {
                if (SameId(note.id, id)) return &note;
            }
            return nullptr;
        }

        WoNote& Add(const GlobalId& owner, int noteType, ArxString* noteDataType, int arrowLineType, ArxArray<ArxString>* noteData,
                    Point3d position)
        {
            GlobalId id{ lastHandle--, 0, owner.paperId };
            notes.push_back({ id, owner, noteType, noteDataType != nullptr ? noteDataType->data->value : std::u16string(),
                              arrowLineType, Lines(noteData), position, textSize, true });
            return notes.back();
        }

        ErrCode AddNoteAt(int noteType, ArxString* noteDataType, int arrowLineType, ArxArray<ArxString>* noteData,
                          bool, bool, Point3d* pos, Point3d*, double) override
        {
            Add(GlobalId{}, noteType, noteDataType, arrowLineType, noteData, pos != nullptr ? *pos : Point3d{});
            return sOK;
        }

        ErrCode AddNote(int noteType, ArxString* noteDataType, int arrowLineType, ArxArray<ArxString>* noteData, bool, double) override
        {
            Add(GlobalId{}, noteType, noteDataType, arrowLineType, noteData, Point3d{});
            return sOK;
        }

        // A note or attribute of no object yet, placed by DrawAttribute/DrawTextNote and linked afterwards.
        GlobalId* CreateAttributeWrapper(GlobalId* result, double, bool, bool attributeBehavior) override
        {
            auto& note = Add(GlobalId{}, attributeBehavior ? 1 : 0, nullptr, -1, nullptr, Point3d{});
            note.drawn = false;
            *result = note.id;
            return result;
        }

        ErrCode DrawAttribute(GlobalId attrObjId) override
        {
            auto note = Find(attrObjId);
            if (note == nullptr) return eFAIL;
            note->drawn = true;
            return sOK;
        }

        // The drawing order of a note against its object: the stand-in draws nothing, so there is none to change.
        ErrCode SetNoteZ(GlobalId objId, GlobalId attrObjId) override { return Find(attrObjId) != nullptr ? sOK : eFAIL; }

        ErrCode MakeAttributeAndElementLink(int, GlobalId attrObjId, GlobalId objId) override { return Link(attrObjId, objId, 1); }

        ErrCode DrawTextNote(GlobalId, GlobalId noteObjId) override { return DrawAttribute(noteObjId); }

        ErrCode MakeTextNoteAndElemetLink(int, GlobalId objId, GlobalId noteObjId) override { return Link(noteObjId, objId, 0); }

        ErrCode Link(const GlobalId& noteId, const GlobalId& objId, int noteType)
        {
            auto note = Find(noteId);
            if (note == nullptr) return eFAIL;
            note->owner = objId;
            note->noteType = noteType;
            return sOK;
        }

        ErrCode SetNoteObjectZ(int mode) override
        {
            noteObjectZ = mode;
            return sOK;
        }

        int GetNoteObjectZ() override { return noteObjectZ; }

        ErrCode GetObjectNotes(GlobalId objId, ArxArray<GlobalId>* objIds) override
        {
            std::vector<GlobalId> found;
            for (const auto& note : notes)
            {
                if (SameId(note.owner, objId)) found.push_back(note.id);
            }
            delete[] objIds->data;
            objIds->data = found.empty() ? nullptr : new GlobalId[found.size()];
            for (std::size_t i = 0; i < found.size(); ++i) objIds->data[i] = found[i];
            objIds->size = objIds->maxSize = static_cast<int>(found.size());
            return sOK;
        }

        GlobalId* AddNoteToObjectAt(GlobalId* result, GlobalId objId, int noteType, ArxString* noteDataType, int arrowLineType,
                                    ArxArray<ArxString>* noteData, Point3d* pos, double) override
        {
            *result = Add(objId, noteType, noteDataType, arrowLineType, noteData, pos != nullptr ? *pos : Point3d{}).id;
            return result;
        }

        GlobalId* AddNoteToObject(GlobalId* result, GlobalId objId, int noteType, ArxString* noteDataType, int arrowLineType,
                                  ArxArray<ArxString>* noteData, double) override
        {
            *result = Add(objId, noteType, noteDataType, arrowLineType, noteData, Point3d{}).id;
            return result;
        }

        ErrCode GetNoteDataType(GlobalId noteId, ArxString* name, int* noteDataType) override
        {
            auto note = Find(noteId);
            if (note == nullptr) return eFAIL;
            name->data->value = note->dataType;
            *noteDataType = note->noteType;
            return sOK;
        }

        // The box of the note's text from where it stands: a line of the text size a line, each character 0.7 of it wide.
        ErrCode GetNoteDataRect(GlobalId noteId, Point3d* cor1, Point3d* cor2) override
        {
            auto note = Find(noteId);
            if (note == nullptr) return eFAIL;
            std::size_t longest = 0;
            for (const auto& line : note->lines) longest = line.size() > longest ? line.size() : longest;
            *cor1 = note->position;
            *cor2 = Point3d{ note->position.x + longest * note->textSize * 0.7,
                             note->position.y + note->lines.size() * note->textSize, note->position.z };
            return sOK;
        }

        ErrCode RefreshText(GlobalId noteId, int noteType, ArxArray<ArxString>* noteData) override
        {
            auto note = Find(noteId);
            if (note == nullptr) return eFAIL;
            note->noteType = noteType;
            note->lines = Lines(noteData);
            return sOK;
        }

        ErrCode SetCurrentTextStyle(ArxString* style, double size) override
        {
            textStyle = style->data->value;
            textSize = size;
            return sOK;
        }
    };

    // ISettingsMgr: the host's text style settings of the add-in's documents (a style name and a text height under each
    // document's name). The add-in inserts its documents' styles as it starts; the stand-in keeps them in memory, with
    // the host's default text style until one is set.
    struct SettingsMgr : WlAppModuleComponent
    {
        virtual ErrCode SetTextStyle(ArxString* name, ArxString* styleName) = 0;
        virtual ErrCode SetTextStyleChecked(ArxString* name, ArxString* styleName, bool needCheckStyle) = 0;
        virtual ErrCode SetTextHeight(ArxString* name, double height) = 0;
        virtual ErrCode Save() = 0;
        virtual ErrCode GetTextStyle(ArxString* name, ArxString* styleName) = 0;
        SLOT(10, "ISettingsMgr.GetTextStyles")
        virtual ErrCode GetTextHeight(ArxString* name, double* height) = 0;
        virtual ErrCode LoadSettings() = 0;
        virtual ErrCode InsertTextStyle(ArxString* docName, ArxString* docDescName, double textSize) = 0;
        virtual ErrCode LoadTextStyleInfo() = 0;
        virtual ErrCode LoadTextStyleToCurrentDocument(ArxString* textStyle) = 0;
    };

    struct TextStyleSetting
    {
        std::u16string name;
        std::u16string description;
        std::u16string styleName;
        double height;
    };

    struct SettingsMgrStandIn : Component<SettingsMgr>
    {
        std::vector<TextStyleSetting> settings;
        SettingsMgrStandIn() : Component("SettingsMgr") {}

        TextStyleSetting* Find(const std::u16string& name)
        {
            for (auto& setting : settings)
            {
                if (setting.name == name) return &setting;
            }
            return nullptr;
        }

        TextStyleSetting& FindOrAdd(const std::u16string& name)
        {
            if (auto setting = Find(name)) return *setting;
            settings.push_back({ name, std::u16string(), u"Standard", 2.5 });
            return settings.back();
        }

        ErrCode SetTextStyle(ArxString* name, ArxString* styleName) override
        {
            FindOrAdd(name->data->value).styleName = styleName->data->value;
            return sOK;
        }

        ErrCode SetTextStyleChecked(ArxString* name, ArxString* styleName, bool) override { return SetTextStyle(name, styleName); }

        ErrCode SetTextHeight(ArxString* name, double height) override
        {
            FindOrAdd(name->data->value).height = height;
            return sOK;
        }

        // The settings live as long as the host runs: there is no file to save them to or load them from.
        ErrCode Save() override { return sOK; }

        ErrCode GetTextStyle(ArxString* name, ArxString* styleName) override
        {
            auto setting = Find(name->data->value);
            if (setting == nullptr) return eFAIL;
            styleName->data->value = setting->styleName;
            return sOK;
        }

        ErrCode GetTextHeight(ArxString* name, double* height) override
        {
            auto setting = Find(name->data->value);
            if (setting == nullptr) return eFAIL;
            *height = setting->height;
            return sOK;
        }

        ErrCode LoadSettings() override { return sOK; }

        // A document's style is added once, with its size; inserting it again keeps what was set since.
        ErrCode InsertTextStyle(ArxString* docName, ArxString* docDescName, double textSize) override
        {
            if (Find(docName->data->value) == nullptr)
            {
                settings.push_back({ docName->data->value, docDescName->data->value, u"Standard", textSize });
            }
            return sOK;
        }

        ErrCode LoadTextStyleInfo() override { return sOK; }

        // The stand-in's drawing has every text style the add-in names.
        ErrCode LoadTextStyleToCurrentDocument(ArxString*) override { return sOK; }
    };

    // ICwCadTextStyleMgr: the text styles of the host's style database and of the current drawing. The stand-in's drawing
    // has every text style the add-in names (SettingsMgr::LoadTextStyleToCurrentDocument), so both list the CAD's default
    // style, Standard, and the styles of the add-in's documents' settings.
    struct CwCadTextStyleMgr : WlAppModuleComponent
    {
        virtual ErrCode GetDbTextStyles(ArxArray<ArxString>* textStyles) = 0;
        virtual ErrCode GetCurDocTextStyles(ArxArray<ArxString>* textStyles) = 0;
        SLOT(7, "ICwCadTextStyleMgr.CloneTextStyleToDb")
        SLOT(8, "ICwCadTextStyleMgr.CloneTextStyleFromDb")
        SLOT(9, "ICwCadTextStyleMgr.CloneTextStyleFromDb(database)")
        SLOT(10, "ICwCadTextStyleMgr.LoadTextStyleToCurrentDocument")
        SLOT(11, "ICwCadTextStyleMgr.DeleteTextStyleFromDb")
    };

    struct CwCadTextStyleMgrStandIn : Component<CwCadTextStyleMgr>
    {
        const SettingsMgrStandIn& settings;
        explicit CwCadTextStyleMgrStandIn(const SettingsMgrStandIn& settingsMgr) : Component("CwCadTextStyleMgr"), settings(settingsMgr) {}

        ErrCode GetDbTextStyles(ArxArray<ArxString>* textStyles) override
        {
            std::vector<std::u16string> names{ u"Standard" };
            for (const auto& setting : settings.settings)
            {
                if (std::find(names.begin(), names.end(), setting.styleName) == names.end()) names.push_back(setting.styleName);
            }
            for (int i = 0; i < textStyles->size; ++i) delete textStyles->data[i].data;
            delete[] textStyles->data;
            textStyles->data = new ArxString[names.size()];
            for (std::size_t i = 0; i < names.size(); ++i) textStyles->data[i].data = new ArxStringData{ names[i] };
            textStyles->size = textStyles->maxSize = static_cast<int>(names.size());
            return sOK;
        }

        ErrCode GetCurDocTextStyles(ArxArray<ArxString>* textStyles) override { return GetDbTextStyles(textStyles); }
    };

    // IWoUgoManager: the host's base of symbol (UGO) drawing files. The stand-in keeps the list of files the add-in
    // adds; it reads no drawing, so the base lists no symbols.
    struct WoUgoManager : WlAppModuleComponent
    {
        virtual ErrCode AddUgoFile(ArxString* fileName) = 0;
        virtual ErrCode RemUgoFile(ArxString* fileName) = 0;
        virtual ErrCode GetUgoFiles(ArxArray<ArxString>* fileNames) = 0;
        virtual ErrCode ReloadUgoBase() = 0;
        virtual ErrCode GetUgoList(ArxArray<unsigned char>* list) = 0;
        virtual ErrCode GetUgoListFromCurFile(ArxArray<unsigned char>* list) = 0;
        SLOT(11, "IWoUgoManager.GetUgoId")
        SLOT(12, "IWoUgoManager.GetWoUgoData")
        SLOT(13, "IWoUgoManager.CopyUgoViewToDb")
        SLOT(14, "IWoUgoManager.CopyLayerToDb")
        SLOT(15, "IWoUgoManager.CopyDimStyleToDb")
        SLOT(16, "IWoUgoManager.GetBlockUgoData")
        SLOT(17, "IWoUgoManager.SetBlockUgoData")
        virtual ErrCode SetPlugPoint() = 0;
        virtual ErrCode GetUgoData(ArxString* ugoName, void* data) = 0;
    };

    struct WoUgoManagerStandIn : Component<WoUgoManager>
    {
        std::vector<std::u16string> files;
        WoUgoManagerStandIn() : Component("WoUgoManager") {}

        ErrCode AddUgoFile(ArxString* fileName) override
        {
            for (const auto& file : files)
            {
                if (file == fileName->data->value) return eFAIL;
            }
            files.push_back(fileName->data->value);
            return sOK;
        }

        ErrCode RemUgoFile(ArxString* fileName) override
        {
            for (auto it = files.begin(); it != files.end(); ++it)
            {
                if (*it == fileName->data->value)
                {
                    files.erase(it);
                    return sOK;
                }
            }
            return eFAIL;
        }

        // The wrapper hands an empty array (CreateCstrArray(0)) and reads back what is put in it.
        ErrCode GetUgoFiles(ArxArray<ArxString>* fileNames) override
        {
            for (int i = 0; i < fileNames->size; ++i) delete fileNames->data[i].data;
            delete[] fileNames->data;
            int count = static_cast<int>(files.size());
            fileNames->data = count > 0 ? new ArxString[count] : nullptr;
            for (int i = 0; i < count; ++i) fileNames->data[i].data = new ArxStringData{ files[i] };
            fileNames->size = fileNames->maxSize = count;
            return sOK;
        }

        ErrCode ReloadUgoBase() override { return sOK; }

        // No symbol is read from the files: the lists stay empty.
        ErrCode GetUgoList(ArxArray<unsigned char>*) override { return sOK; }

        ErrCode GetUgoListFromCurFile(ArxArray<unsigned char>*) override { return sOK; }

        // A block's plug point (its base point), set with the user at the command line: the block reference whose block
        // gets it is picked first. The stand-in's drawing holds no block references, so the pick gives none and ends as
        // it ends (Enter, or cancelled with no answer left); nothing more is asked and no block changes.
        ErrCode SetPlugPoint() override
        {
            ObjectId block, reference;
            ArxStringData text(u"Select block:");
            ArxString prompt{ &text };
            return Selection().SelectBlock(&block, &reference, &prompt);
        }

        // A symbol by name: the base read none, so none is found (its data is left as the caller made it).
        ErrCode GetUgoData(ArxString*, void*) override { return eNotFound; }
    };

    // IAcadSettingManager: the wise-object engine's drawing settings (trunk drawing, connector angle and its dialog,
    // object snap, height dialog, connection points shown), kept in memory; all off (0) until the add-in sets them.
    struct AcadSettingManager : WlAppModuleComponent
    {
        virtual int GetTrunkMode() = 0;
        virtual void SetTrunkMode(bool isTrunk) = 0;
        virtual void SetConnectorAngleMode(int mode) = 0;
        virtual int GetConnectorAngleMode() = 0;
        virtual void SetConnectorAngleDlg(int mode) = 0;
        virtual int GetConnectorAngleDlg() = 0;
        virtual void SetWoOsnapMode(int mode) = 0;
        virtual int GetWoOsnapMode() = 0;
        virtual void SetHDlgMode(int mode) = 0;
        virtual int GetHDlgMode() = 0;
        virtual void SetCpVisConnMode(int mode) = 0;
        virtual void SetCpVisElemMode(int mode) = 0;
        virtual int GetCpVisConnMode() = 0;
        virtual int GetCpVisElemMode() = 0;
    };

    struct AcadSettingManagerStandIn : Component<AcadSettingManager>
    {
        int trunkMode = 0, connectorAngleMode = 0, connectorAngleDlg = 0, woOsnapMode = 0, hDlgMode = 0, cpVisConnMode = 0,
            cpVisElemMode = 0;
        AcadSettingManagerStandIn() : Component("AcadSettingManager") {}
        int GetTrunkMode() override { return trunkMode; }
        void SetTrunkMode(bool isTrunk) override { trunkMode = isTrunk ? 1 : 0; }
        void SetConnectorAngleMode(int mode) override { connectorAngleMode = mode; }
        int GetConnectorAngleMode() override { return connectorAngleMode; }
        void SetConnectorAngleDlg(int mode) override { connectorAngleDlg = mode; }
        int GetConnectorAngleDlg() override { return connectorAngleDlg; }
        void SetWoOsnapMode(int mode) override { woOsnapMode = mode; }
        int GetWoOsnapMode() override { return woOsnapMode; }
        void SetHDlgMode(int mode) override { hDlgMode = mode; }
        int GetHDlgMode() override { return hDlgMode; }
        void SetCpVisConnMode(int mode) override { cpVisConnMode = mode; }
        void SetCpVisElemMode(int mode) override { cpVisElemMode = mode; }
        int GetCpVisConnMode() override { return cpVisConnMode; }
        int GetCpVisElemMode() override { return cpVisElemMode; }
    };

    // IAcadHightManager: the heights and angles the user gives in the drawing. A rotation angle is the one typed at the
    // command line (none left: cancelled).
    struct AcadHightManager : WlAppModuleComponent
    {
        SLOT(5, "IAcadHightManager.QueryZ")
        SLOT(6, "IAcadHightManager.GetAcadValueFromSpace")
        SLOT(7, "IAcadHightManager.GetSpaceValueFromAcad")
        SLOT(8, "IAcadHightManager.SetHDlgMode")
        SLOT(9, "IAcadHightManager.GetHDlgMode")
        virtual ErrCode GetRotationAngle(double* angle) = 0;
    };

    struct AcadHightManagerStandIn : Component<AcadHightManager>
    {
        AcadHightManagerStandIn() : Component("AcadHightManager") {}
        ErrCode GetRotationAngle(double* angle) override
        {
            *angle = 0;
            return CommandLine_GetAngle(u"Rotation angle:", nullptr, angle);
        }
    };

    // IWsRoomContourBreakerMgr: the user's drawing of a room's contour, its points typed at the command line (Enter
    // closes it after three or more); Enter before the third point or no answer left ends it cancelled, the contour
    // left as it was. Whether the contours' rectangles show is kept.
    struct WsRoomContourBreakerMgr : WlAppModuleComponent
    {
        virtual ErrCode SetRectVisible(bool isVisible) = 0;
        SLOT(6, "IWsRoomContourBreakerMgr.CreateRectContour")
        virtual ErrCode CreateCustomContour(GlobalId contourId) = 0;
    };

    struct WsRoomContourBreakerMgrStandIn : Component<WsRoomContourBreakerMgr>
    {
        bool rectVisible = true;
        WsRoomContourBreakerMgrStandIn() : Component("WsRoomContourBreakerMgr") {}
        ErrCode SetRectVisible(bool isVisible) override
        {
            rectVisible = isVisible;
            return sOK;
        }
        ErrCode CreateCustomContour(GlobalId contourId) override
        {
            auto object = Drawing_Find(HandleId{ contourId.low, contourId.high }, contourId.paperId);
            if (object == nullptr) return eNotFound;
            std::vector<Point3d> points;
            for (;;)
            {
                Point3d point{};
                auto code = CommandLine_GetPoint(points.empty() ? u"First point of the contour:" : u"Next point or <Enter> to close:", &point);
                if (code == sOK)
                {
                    points.push_back(point);
                    continue;
                }
                if (code == eNone && points.size() >= 3) break;
                return eUserCancel;
            }
            Drawing_SetVertices(object, points.data(), static_cast<int>(points.size()));
            return sOK;
        }
    };

    // ICwCadLayerManager: the drawing's layers, kept in memory by name (case-insensitive, as a CAD's layer table): layer
    // "0", which every drawing has, and those the add-in adds, each with its colour, line weight, whether it plots and
    // whether it shows. A layer's id is its record's address.
    struct CwCadLayerManager : WlAppModuleComponent
    {
        SLOT(5, "ICwCadLayerManager.CreateHideConnectorLayer")
        SLOT(6, "ICwCadLayerManager.CreateDirConnectorLayer")
        SLOT(7, "ICwCadLayerManager.GetHideConnectorLayer")
        SLOT(8, "ICwCadLayerManager.GetDirConnectorLayer")
        SLOT(9, "ICwCadLayerManager.ObtainLayerId")
        virtual ErrCode AddLayer(ArxString* name, ObjectId* id, bool isPrintable) = 0;
        virtual ErrCode GetLayerId(ArxString* name, ObjectId* id) = 0;
        SLOT(12, "ICwCadLayerManager.GetLayerName")
        virtual ErrCode SetLayerVisibility(ArxString* name, bool visible) = 0;
        virtual ErrCode GetLayerVisibility(ArxString* name, bool* visible) = 0;
        virtual ErrCode IsLayer(ArxString* name) = 0;
        virtual ErrCode SetLayerColor(ArxString* name, int r, int g, int b) = 0;
        virtual ErrCode GetLayerColor(ArxString* name, int* r, int* g, int* b) = 0;
        virtual ErrCode SetLayerWeight(ArxString* name, int weight) = 0;
        virtual ErrCode GetLayerWeight(ArxString* name, int* weight) = 0;
        SLOT(20, "ICwCadLayerManager.IsLayerPlotable")
        virtual void SetLayerPlotable(ArxString* name, bool isPlotable) = 0;
        SLOT(22, "ICwCadLayerManager.SetLayerPlotable(ObjectId, Boolean)")
        virtual void GetLayerPlotable(ArxString* name, bool* isPlotable) = 0;
        SLOT(24, "ICwCadLayerManager.GetCurrentDwgLayerList")
        SLOT(25, "ICwCadLayerManager.UnlockLayer(ObjectId)")
        SLOT(26, "ICwCadLayerManager.UnlockLayer(String)")
        SLOT(27, "ICwCadLayerManager.SaveLayerColor")
        SLOT(28, "ICwCadLayerManager.SetSavedLayerColor")
        SLOT(29, "ICwCadLayerManager.SetLayerVisibilityFlag")
        SLOT(30, "ICwCadLayerManager.GetCurrentLayer")
    };

    struct Layer
    {
        std::u16string name;
        int r = 255, g = 255, b = 255;
        // The CAD's "by default" line weight.
        int weight = -3;
        bool plotable = true;
        bool visible = true;
    };

    struct CwCadLayerManagerStandIn : Component<CwCadLayerManager>
    {
        std::deque<Layer> layers{ Layer{ u"0" } };
        CwCadLayerManagerStandIn() : Component("CwCadLayerManager") {}

        Layer* Find(ArxString* name)
        {
            for (auto& layer : layers)
            {
                if (SameName(layer.name, name->data->value)) return &layer;
            }
            return nullptr;
        }

        // A layer of a name the drawing already has is not added again: its id is given.
        ErrCode AddLayer(ArxString* name, ObjectId* id, bool isPrintable) override
        {
            auto layer = Find(name);
            if (layer != nullptr)
            {
                *id = ObjectId{ layer };
                return eAlreadyExist;
            }
            if (name->data->value.empty()) return eInvalidInput;
            layers.push_back(Layer{ name->data->value });
            layers.back().plotable = isPrintable;
            *id = ObjectId{ &layers.back() };
            return sOK;
        }

        ErrCode GetLayerId(ArxString* name, ObjectId* id) override
        {
            auto layer = Find(name);
            *id = ObjectId{ layer };
            return layer != nullptr ? sOK : eNotFound;
        }

        ErrCode SetLayerVisibility(ArxString* name, bool visible) override
        {
            auto layer = Find(name);
            if (layer == nullptr) return eNotFound;
            layer->visible = visible;
            return sOK;
        }

        ErrCode GetLayerVisibility(ArxString* name, bool* visible) override
        {
            auto layer = Find(name);
            if (layer == nullptr) return eNotFound;
            *visible = layer->visible;
            return sOK;
        }

        ErrCode IsLayer(ArxString* name) override { return Find(name) != nullptr ? sOK : eNotFound; }

        ErrCode SetLayerColor(ArxString* name, int r, int g, int b) override
        {
            auto layer = Find(name);
            if (layer == nullptr) return eNotFound;
            layer->r = r;
            layer->g = g;
            layer->b = b;
            return sOK;
        }

        ErrCode GetLayerColor(ArxString* name, int* r, int* g, int* b) override
        {
            auto layer = Find(name);
            if (layer == nullptr) return eNotFound;
            *r = layer->r;
            *g = layer->g;
            *b = layer->b;
            return sOK;
        }

        ErrCode SetLayerWeight(ArxString* name, int weight) override
        {
            auto layer = Find(name);
            if (layer == nullptr) return eNotFound;
            layer->weight = weight;
            return sOK;
        }

        ErrCode GetLayerWeight(ArxString* name, int* weight) override
        {
            auto layer = Find(name);
            if (layer == nullptr) return eNotFound;
            *weight = layer->weight;
            return sOK;
        }

        void SetLayerPlotable(ArxString* name, bool isPlotable) override
        {
            if (auto layer = Find(name)) layer->plotable = isPlotable;
        }

        void GetLayerPlotable(ArxString* name, bool* isPlotable) override
        {
            auto layer = Find(name);
            *isPlotable = layer != nullptr && layer->plotable;
        }
    };

    // ICwCadDrawManager: the host's drawing functions. The stand-in keeps the length of a fitting drawn on a trace (the
    // CAE system settings' FittingLength, which the products' start sets), traces a point's bounds and explodes a
    // contour's outline into lines; its other methods answer that they are not in the stand-in.
    struct CwCadDrawManager : WlAppModuleComponent
    {
        SLOT(5, "ICwCadDrawManager.AddLine")
        SLOT(6, "ICwCadDrawManager.AddSpline(String, Point3d[], Point3d, Point3d)")
        SLOT(7, "ICwCadDrawManager.AddSpline(String, Point3d[])")
        SLOT(8, "ICwCadDrawManager.AddPolyline")
        SLOT(9, "ICwCadDrawManager.AddPoint")
        SLOT(10, "ICwCadDrawManager.AddCircle(String, Point3d, Double, Point3d)")
        SLOT(11, "ICwCadDrawManager.AddCircle(String, Point3d, Double)")
        SLOT(12, "ICwCadDrawManager.AddText")
        SLOT(13, "ICwCadDrawManager.AddHatch")
        SLOT(14, "ICwCadDrawManager.AddDimension(String, String, Boolean, Point3d, Point3d, Point3d, String, Double)")
        SLOT(15, "ICwCadDrawManager.AddDimension(String, String, Double, Point3d, Point3d, Point3d, String, Double)")
        SLOT(16, "ICwCadDrawManager.AddBox")
        SLOT(17, "ICwCadDrawManager.AddSphere")
        SLOT(18, "ICwCadDrawManager.AddFrustum")
        SLOT(19, "ICwCadDrawManager.AddPyramid")
        SLOT(20, "ICwCadDrawManager.AddSweptSolid")
        SLOT(21, "ICwCadDrawManager.SolidBooleanOper")
        SLOT(22, "ICwCadDrawManager.SetVisibility(Boolean, ObjectId)")
        SLOT(23, "ICwCadDrawManager.SetVisibility(Boolean, ObjectId[])")
        SLOT(24, "ICwCadDrawManager.CreateAlignedDimension")
        virtual ErrCode EraseEntity(ObjectId id) = 0;
        SLOT(26, "ICwCadDrawManager.ComplexSetLineWeight")
        SLOT(27, "ICwCadDrawManager.ComplexSetColor")
        SLOT(28, "ICwCadDrawManager.ComplexReset")
        SLOT(29, "ICwCadDrawManager.GetDimStyles")
        SLOT(30, "ICwCadDrawManager.GetDimStyleId")
        SLOT(31, "ICwCadDrawManager.GetDefaultDimStyleId")
        SLOT(32, "ICwCadDrawManager.SwitchElemRotationOn")
        SLOT(33, "ICwCadDrawManager.SwitchElemRotationOff")
        SLOT(34, "ICwCadDrawManager.SetSelectContourMode")
        SLOT(35, "ICwCadDrawManager.GetSelectContourMode")
        SLOT(36, "ICwCadDrawManager.SetEntityColor")
        SLOT(37, "ICwCadDrawManager.GetEntityCenter")
        SLOT(38, "ICwCadDrawManager.IsEntityPlanar")
        SLOT(39, "ICwCadDrawManager.GetWiseObject3DGeometry")
        SLOT(40, "ICwCadDrawManager.GetSpdsRooms")
        SLOT(41, "ICwCadDrawManager.HasSpdsRoomsSupport")
        SLOT(42, "ICwCadDrawManager.GetEntities")
        virtual ErrCode GetBounds(ArxArray<ContourSegment>* segments, Point3d point) = 0;
        SLOT(44, "ICwCadDrawManager.GetPolylineSegments")
        SLOT(45, "ICwCadDrawManager.GetAttributesFromBlock")
        SLOT(46, "ICwCadDrawManager.GetAttributePositionsFromBlock")
        SLOT(47, "ICwCadDrawManager.GetBlockInfos")
        virtual double GetFittingLength() = 0;
        virtual void SetFittingLength(double length) = 0;
        SLOT(50, "ICwCadDrawManager.ResetElementJigOperationType")
        SLOT(51, "ICwCadDrawManager.GetEntitiesGraphics(String, ShellEntityDto[])")
        SLOT(52, "ICwCadDrawManager.GetEntitiesGraphics(ObjectId, ShellEntityDto[])")
        SLOT(53, "ICwCadDrawManager.AppendEntity")
        virtual bool TryGetVerticesIfCurveContainsOnlyLines(ObjectId curveId, ArxArray<Point3d>* vertices) = 0;
        virtual ErrCode ExplodeCurveAndGetSegments(ObjectId curveId, ArxArray<void*>* segments) = 0;
    };

    struct CwCadDrawManagerStandIn : Component<CwCadDrawManager>
    {
        CwCadDrawManagerStandIn() : Component("CwCadDrawManager") {}
        double fittingLength = 0;
        double GetFittingLength() override { return fittingLength; }

        // The boundary of the closed area a point lies in, as the CAD traces it from the drawing's outlines: the edges
        // of the innermost contour around the point, each a straight segment (its unit direction at both ends, its two
        // ends approximating it); eNotFound with none.
        ErrCode GetBounds(ArxArray<ContourSegment>* segments, Point3d point) override
        {
            auto around = Drawing_Around(&point);
            const Point3d* v = nullptr;
            int count = around != nullptr ? Drawing_Vertices(around, &v) : 0;
            for (int i = 0; i < segments->size; ++i) delete[] segments->data[i].aproximatedPoints.data;
            delete[] segments->data;
            segments->data = count > 0 ? new ContourSegment[count]() : nullptr;
            for (int i = 0; i < count; ++i)
            {
                Point3d a = v[i], b = v[(i + 1) % count];
                double length = std::sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z));
                Point3d direction = length > 0 ? Point3d{ (b.x - a.x) / length, (b.y - a.y) / length, (b.z - a.z) / length } : Point3d{};
                segments->data[i] = ContourSegment{ a, b, direction, direction, { new Point3d[2]{ a, b }, 2, 2, 8 } };
            }
            segments->size = segments->maxSize = count;
            return count > 0 ? sOK : eNotFound;
        }
        void SetFittingLength(double length) override { fittingLength = length; }

        // The lines a curve explodes into (the drawing in memory keeps no plain entities): each its two ends, live until
        // erased; their ids point here.
        struct Line { Point3d start, end; bool erased; };
        std::deque<Line> lines;

        Line* FindLine(ObjectId id)
        {
            for (auto& line : lines) if (&line == id.id && !line.erased) return &line;
            return nullptr;
        }

        // A curve exploded: a contour's outline as its straight edges, each a new line (the contour stays); eNotFound for
        // an object that is no curve.
        ErrCode ExplodeCurveAndGetSegments(ObjectId curveId, ArxArray<void*>* segments) override
        {
            auto object = Drawing_FromId(curveId);
            const Point3d* v = nullptr;
            int count = object != nullptr ? Drawing_Vertices(object, &v) : 0;
            if (count < 2) return eNotFound;
            delete[] segments->data;
            segments->data = new void*[count];
            for (int i = 0; i < count; ++i)
            {
                lines.push_back(Line{ v[i], v[(i + 1) % count], false });
                segments->data[i] = &lines.back();
            }
            segments->size = segments->maxSize = count;
            return sOK;
        }

        // A line's vertices (both its ends): it holds lines only. False for any other id.
        bool TryGetVerticesIfCurveContainsOnlyLines(ObjectId curveId, ArxArray<Point3d>* vertices) override
        {
            auto line = FindLine(curveId);
            if (line == nullptr) return false;
            delete[] vertices->data;
            *vertices = ArxArray<Point3d>{ new Point3d[2]{ line->start, line->end }, 2, 2, 8 };
            return true;
        }

        // An exploded line or an object of the drawing erased.
        ErrCode EraseEntity(ObjectId id) override
        {
            auto line = FindLine(id);
            if (line != nullptr) line->erased = true;
            auto object = line == nullptr ? Drawing_FromId(id) : nullptr;
            return line != nullptr ? sOK : object != nullptr ? static_cast<ErrCode>(Drawing_Erase(object)) : eNotFound;
        }
    };

    // IWsSubNetExtractor: a part of the drawing's network, picked on screen from the objects it starts at. The
    // stand-in's drawing keeps no links between its objects, so a sub-network is the objects it starts at: picked by
    // points typed (Enter ends the set), it is left as the drawing's selection set. Whether it runs through elements is
    // kept as set.
    struct WsSubNetExtractor : WlAppModuleComponent
    {
        virtual ErrCode SelectSubNetOnScreen() = 0;
        virtual ErrCode GetSubNet(ArxArray<void*>* startIds, ArxArray<void*>* netIds) = 0;
        virtual ErrCode SetIsSubNetThroughElements(bool value) = 0;
    };

    struct WsSubNetExtractorStandIn : Component<WsSubNetExtractor>
    {
        bool throughElements = false;
        WsSubNetExtractorStandIn() : Component("WsSubNetExtractor") {}

        ErrCode SelectSubNetOnScreen() override
        {
            ArxArray<void*> ids{ nullptr, 0, 0, 0 };
            ArxStringData text(u"Select the objects the sub-network starts at:");
            ArxString prompt{ &text };
            ErrCode result = Selection().SelectWoSet(&ids, &prompt, 1);
            if (result == sOK) GetSubNet(&ids, &ids);
            if (result == sOK) Selection().SetObjectsSs(&ids);
            delete[] ids.data;
            return result;
        }

        // The live objects of the drawing among the ids it starts at (no links lead further).
        ErrCode GetSubNet(ArxArray<void*>* startIds, ArxArray<void*>* netIds) override
        {
            std::vector<void*> net;
            for (int i = 0; startIds->data != nullptr && i < startIds->size; ++i)
            {
                if (Drawing_FromId(ObjectId{ startIds->data[i] }) != nullptr) net.push_back(startIds->data[i]);
            }
            CwCadSelectionManagerStandIn::Fill(netIds, net);
            return net.empty() ? eNotFound : sOK;
        }

        ErrCode SetIsSubNetThroughElements(bool value) override
        {
            throughElements = value;
            return sOK;
        }
    };

    // A component the start constructs and the stand-in has not written yet: each of its methods (vtable slots 5 to 99,
    // after the module-component part) says on the error output which interface and slot was called, and answers 0.
    long NotInStandIn(const char* component, int slot)
    {
        std::fprintf(stderr, "%s slot %d is not in the CAD host stand-in\n", component, slot);
        return 0;
    }

    struct PlaceholderSlots : WlAppModuleComponent
    {
        const char* placeholderName = "";
        virtual long Slot5() { return NotInStandIn(placeholderName, 5); }
        virtual long Slot6() { return NotInStandIn(placeholderName, 6); }
        virtual long Slot7() { return NotInStandIn(placeholderName, 7); }
        virtual long Slot8() { return NotInStandIn(placeholderName, 8); }
        virtual long Slot9() { return NotInStandIn(placeholderName, 9); }
        virtual long Slot10() { return NotInStandIn(placeholderName, 10); }
        virtual long Slot11() { return NotInStandIn(placeholderName, 11); }
        virtual long Slot12() { return NotInStandIn(placeholderName, 12); }
        virtual long Slot13() { return NotInStandIn(placeholderName, 13); }
        virtual long Slot14() { return NotInStandIn(placeholderName, 14); }
        virtual long Slot15() { return NotInStandIn(placeholderName, 15); }
        virtual long Slot16() { return NotInStandIn(placeholderName, 16); }
        virtual long Slot17() { return NotInStandIn(placeholderName, 17); }
        virtual long Slot18() { return NotInStandIn(placeholderName, 18); }
        virtual long Slot19() { return NotInStandIn(placeholderName, 19); }
        virtual long Slot20() { return NotInStandIn(placeholderName, 20); }
        virtual long Slot21() { return NotInStandIn(placeholderName, 21); }
        virtual long Slot22() { return NotInStandIn(placeholderName, 22); }
        virtual long Slot23() { return NotInStandIn(placeholderName, 23); }
        virtual long Slot24() { return NotInStandIn(placeholderName, 24); }
        virtual long Slot25() { return NotInStandIn(placeholderName, 25); }
        virtual long Slot26() { return NotInStandIn(placeholderName, 26); }
        virtual long Slot27() { return NotInStandIn(placeholderName, 27); }
        virtual long Slot28() { return NotInStandIn(placeholderName, 28); }
        virtual long Slot29() { return NotInStandIn(placeholderName, 29); }
        virtual long Slot30() { return NotInStandIn(placeholderName, 30); }
        virtual long Slot31() { return NotInStandIn(placeholderName, 31); }
        virtual long Slot32() { return NotInStandIn(placeholderName, 32); }
        virtual long Slot33() { return NotInStandIn(placeholderName, 33); }
        virtual long Slot34() { return NotInStandIn(placeholderName, 34); }
        virtual long Slot35() { return NotInStandIn(placeholderName, 35); }
        virtual long Slot36() { return NotInStandIn(placeholderName, 36); }
        virtual long Slot37() { return NotInStandIn(placeholderName, 37); }
        virtual long Slot38() { return NotInStandIn(placeholderName, 38); }
        virtual long Slot39() { return NotInStandIn(placeholderName, 39); }
        virtual long Slot40() { return NotInStandIn(placeholderName, 40); }
        virtual long Slot41() { return NotInStandIn(placeholderName, 41); }
        virtual long Slot42() { return NotInStandIn(placeholderName, 42); }
        virtual long Slot43() { return NotInStandIn(placeholderName, 43); }
        virtual long Slot44() { return NotInStandIn(placeholderName, 44); }
        virtual long Slot45() { return NotInStandIn(placeholderName, 45); }
        virtual long Slot46() { return NotInStandIn(placeholderName, 46); }
        virtual long Slot47() { return NotInStandIn(placeholderName, 47); }
        virtual long Slot48() { return NotInStandIn(placeholderName, 48); }
        virtual long Slot49() { return NotInStandIn(placeholderName, 49); }
        virtual long Slot50() { return NotInStandIn(placeholderName, 50); }
        virtual long Slot51() { return NotInStandIn(placeholderName, 51); }
        virtual long Slot52() { return NotInStandIn(placeholderName, 52); }
        virtual long Slot53() { return NotInStandIn(placeholderName, 53); }
        virtual long Slot54() { return NotInStandIn(placeholderName, 54); }
        virtual long Slot55() { return NotInStandIn(placeholderName, 55); }
        virtual long Slot56() { return NotInStandIn(placeholderName, 56); }
        virtual long Slot57() { return NotInStandIn(placeholderName, 57); }
        virtual long Slot58() { return NotInStandIn(placeholderName, 58); }
        virtual long Slot59() { return NotInStandIn(placeholderName, 59); }
        virtual long Slot60() { return NotInStandIn(placeholderName, 60); }
        virtual long Slot61() { return NotInStandIn(placeholderName, 61); }
        virtual long Slot62() { return NotInStandIn(placeholderName, 62); }
        virtual long Slot63() { return NotInStandIn(placeholderName, 63); }
        virtual long Slot64() { return NotInStandIn(placeholderName, 64); }
        virtual long Slot65() { return NotInStandIn(placeholderName, 65); }
        virtual long Slot66() { return NotInStandIn(placeholderName, 66); }
        virtual long Slot67() { return NotInStandIn(placeholderName, 67); }
        virtual long Slot68() { return NotInStandIn(placeholderName, 68); }
        virtual long Slot69() { return NotInStandIn(placeholderName, 69); }
        virtual long Slot70() { return NotInStandIn(placeholderName, 70); }
        virtual long Slot71() { return NotInStandIn(placeholderName, 71); }
        virtual long Slot72() { return NotInStandIn(placeholderName, 72); }
        virtual long Slot73() { return NotInStandIn(placeholderName, 73); }
        virtual long Slot74() { return NotInStandIn(placeholderName, 74); }
        virtual long Slot75() { return NotInStandIn(placeholderName, 75); }
        virtual long Slot76() { return NotInStandIn(placeholderName, 76); }
        virtual long Slot77() { return NotInStandIn(placeholderName, 77); }
        virtual long Slot78() { return NotInStandIn(placeholderName, 78); }
        virtual long Slot79() { return NotInStandIn(placeholderName, 79); }
        virtual long Slot80() { return NotInStandIn(placeholderName, 80); }
        virtual long Slot81() { return NotInStandIn(placeholderName, 81); }
        virtual long Slot82() { return NotInStandIn(placeholderName, 82); }
        virtual long Slot83() { return NotInStandIn(placeholderName, 83); }
        virtual long Slot84() { return NotInStandIn(placeholderName, 84); }
        virtual long Slot85() { return NotInStandIn(placeholderName, 85); }
        virtual long Slot86() { return NotInStandIn(placeholderName, 86); }
        virtual long Slot87() { return NotInStandIn(placeholderName, 87); }
        virtual long Slot88() { return NotInStandIn(placeholderName, 88); }
        virtual long Slot89() { return NotInStandIn(placeholderName, 89); }
        virtual long Slot90() { return NotInStandIn(placeholderName, 90); }
        virtual long Slot91() { return NotInStandIn(placeholderName, 91); }
        virtual long Slot92() { return NotInStandIn(placeholderName, 92); }
        virtual long Slot93() { return NotInStandIn(placeholderName, 93); }
        virtual long Slot94() { return NotInStandIn(placeholderName, 94); }
        virtual long Slot95() { return NotInStandIn(placeholderName, 95); }
        virtual long Slot96() { return NotInStandIn(placeholderName, 96); }
        virtual long Slot97() { return NotInStandIn(placeholderName, 97); }
        virtual long Slot98() { return NotInStandIn(placeholderName, 98); }
        virtual long Slot99() { return NotInStandIn(placeholderName, 99); }
    };

    struct Placeholder : Component<PlaceholderSlots>
    {
        explicit Placeholder(const char* interfaceName) : Component(interfaceName + 1) { placeholderName = interfaceName; }
    };

    // The placeholders, by the name of the add-in's interface.
    Placeholder placeholders[] = {
        Placeholder("ICwCadTableGenerator"),
        Placeholder("IAcadDocumentFactory"),
        Placeholder("IAcadReportWizard"),
        Placeholder("IWoHLGraphIterator"),
        Placeholder("ICwCadExploder"),
        Placeholder("ICwCadOsnapManager"),
        Placeholder("IWoConnectorSplitter"),
        Placeholder("ICwsMathServiceSimplified"),
        Placeholder("ICwCadFontManager"),
    };

    PaperRecord currentPaper;
    CwProtectionManagerStandIn protectionManager;
    CwCadDrawManagerStandIn drawManager;
    CadCommandServiceStandIn commandService;
    EngProjectServiceStandIn projectService;
    CwCadDocServiceStandIn docService;
    AcadHighlightManagerStandIn highlightManager;
    AcadCmdServiceStandIn acadCmdService;
    WoAcsonGeneratorStandIn woAcsonGenerator;
    AcadDBSetterStandIn acadDBSetter;
    CwCadSelectionManagerStandIn selectionManager;
    WoNodeCheckerStandIn woNodeCheckerStandIn;
    WoHLLinkerManagerStandIn woHLLinkerManagerStandIn;
    CwDatabaseInfoStandIn cwDatabaseInfoStandIn;
    AcadEventCheckerStandIn acadEventCheckerStandIn;
    WoWrapFactoryStandIn woWrapFactoryStandIn;
    EngWoFactoryStandIn engWoFactoryStandIn;
    EngDoFactoryStandIn engDoFactoryStandIn;
    WoAttributeManagerStandIn woAttributeManagerStandIn;
    SettingsMgrStandIn settingsMgrStandIn;
    CwCadTextStyleMgrStandIn cwCadTextStyleMgrStandIn{ settingsMgrStandIn };
    WoUgoManagerStandIn woUgoManagerStandIn;
    WoBankCollectionStandIn woBankCollectionStandIn;
    WsRoomContourBreakerMgrStandIn wsRoomContourBreakerMgrStandIn;
    AcadHightManagerStandIn acadHightManagerStandIn;
    AcadSettingManagerStandIn acadSettingManagerStandIn;
    CwCadLayerManagerStandIn cwCadLayerManagerStandIn;
    WsSubNetExtractorStandIn wsSubNetExtractorStandIn;

    // The current drawing's file: the open project's paper, else a drawing of no folder.
    std::u16string CurrentDrawing() { return projectService.opened ? projectService.PaperName() : u"Drawing1.dwg"; }
    int CurrentPaperId() { return projectService.opened ? 1 : 0; }
    PaperRecord& CurrentPaper() { return currentPaper; }
    CwCadSelectionManagerStandIn& Selection() { return selectionManager; }
    bool HasPaper(int paperId) { return projectService.HasPaper(paperId); }

    bool SameName(const std::u16string& left, const std::u16string& right)
    {
        if (left.size() != right.size()) return false;
        for (std::size_t i = 0; i < left.size(); ++i)
        {
            auto a = left[i] < 128 ? std::toupper(left[i]) : left[i];
            auto b = right[i] < 128 ? std::toupper(right[i]) : right[i];
            if (a != b) return false;
        }
        return true;
    }
}

WlAppModuleComponent* FindComponent(const std::u16string& interfaceName)
{
    if (interfaceName == u"ICwProtectionManager") return &protectionManager;
    if (interfaceName == u"ICwCadDrawManager") return &drawManager;
    if (interfaceName == u"ICadCommandService") return &commandService;
    if (interfaceName == u"IEngProjectService") return &projectService;
    if (interfaceName == u"ICwCadDocService") return &docService;
    if (interfaceName == u"IAcadHighlightManager") return &highlightManager;
    if (interfaceName == u"IAcadCmdService") return &acadCmdService;
    if (interfaceName == u"IWoAcsonGenerator") return &woAcsonGenerator;
    if (interfaceName == u"IAcadDBSetter") return &acadDBSetter;
    if (interfaceName == u"ICwCadSelectionManager") return &selectionManager;
    if (interfaceName == u"IWoNodeChecker") return &woNodeCheckerStandIn;
    if (interfaceName == u"IWoHLLinkerManager") return &woHLLinkerManagerStandIn;
    if (interfaceName == u"ICwDatabaseInfo") return &cwDatabaseInfoStandIn;
    if (interfaceName == u"IAcadEventChecker") return &acadEventCheckerStandIn;
    if (interfaceName == u"IWoWrapFactory") return &woWrapFactoryStandIn;
    if (interfaceName == u"IEngWoFactory") return &engWoFactoryStandIn;
    if (interfaceName == u"IEngDoFactory") return &engDoFactoryStandIn;
    if (interfaceName == u"IWoAttributeManager") return &woAttributeManagerStandIn;
    if (interfaceName == u"ISettingsMgr") return &settingsMgrStandIn;
    if (interfaceName == u"ICwCadTextStyleMgr") return &cwCadTextStyleMgrStandIn;
    if (interfaceName == u"IWoUgoManager") return &woUgoManagerStandIn;
    if (interfaceName == u"IWoBankCollection") return &woBankCollectionStandIn;
    if (interfaceName == u"IWsRoomContourBreakerMgr") return &wsRoomContourBreakerMgrStandIn;
    if (interfaceName == u"IAcadHightManager") return &acadHightManagerStandIn;
    if (interfaceName == u"IAcadSettingManager") return &acadSettingManagerStandIn;
    if (interfaceName == u"ICwCadLayerManager") return &cwCadLayerManagerStandIn;
    if (interfaceName == u"IWsSubNetExtractor") return &wsSubNetExtractorStandIn;
    for (auto& placeholder : placeholders)
    {
        if (interfaceName == ToU16(placeholder.placeholderName)) return &placeholder;
    }
    return nullptr;
}

// The host's own command line (not an entry point of the add-in): the commands the add-in added, and running one
// by its name (case-insensitive, as a CAD command line takes it). Returns 0 when no command has that name.
CW_EXPORT int CadHost_getCommandCount() { return static_cast<int>(commandService.commands.size()); }

CW_EXPORT const wchar16* CadHost_getCommandName(int index) { return commandService.commands.at(index).name.c_str(); }

// Opens the host's project: the folder that holds it (the drawing worked on becomes its paper, and its paper data
// take that paper's id).
CW_EXPORT void CadHost_openProject(const wchar16* folder)
{
    projectService.folder = FromWide(folder);
    projectService.opened = true;
    Drawing_SetPaper(CurrentPaperId());
    currentPaper.paperId = CurrentPaperId();
}

// The CAD's own SELECT, below the add-in's commands: objects picked by points typed at the command line (Enter ends
// the set) stay picked for the next command, the drawing's selection set, as if clicked with no command running (the
// host has no mouse). A command clears the selection set it started with when it ends, as the CAD takes the picked
// objects off; a set the command itself left picked (a sub-network selected) stays, as SELECT's does. The CAD's own
// QUIT ends the session: 2 tells the host's command loop to run no more commands. A name typed with a leading "_" (the
// CAD's prefix of a command's name in any language) is the name after it.
CW_EXPORT int CadHost_runCommand(const wchar16* typed)
{
    std::u16string name = FromWide(typed);
    if (!name.empty() && name[0] == u'_') name.erase(0, 1);
    // The plain name runs the command of that name registered last (its group's registration stands above the
    // earlier ones).
    for (auto command = commandService.commands.rbegin(); command != commandService.commands.rend(); ++command)
    {
        if (SameName(command->name, name))
        {
            auto picked = selectionManager.selectionSet;
            ++runningCommands;
            command->function();
            --runningCommands;
            if (selectionManager.selectionSet == picked) selectionManager.selectionSet.clear();
            return 1;
        }
    }
    if (SameName(name, u"QUIT")) return 2;
    if (SameName(name, u"SELECT"))
    {
        ArxArray<void*> ids{ nullptr, 0, 0, 0 };
        ArxStringData text(u"Select objects:");
        ArxString prompt{ &text };
        selectionManager.SelectWoSet(&ids, &prompt, 1);
        selectionManager.SetObjectsSs(&ids);
        delete[] ids.data;
        return 1;
    }
    return 0;
}

// The drawing's selection set in the host's listing: how many objects are picked, and the handle of one.
CW_EXPORT int CadHost_getSelectionCount() { return static_cast<int>(selectionManager.selectionSet.size()); }

CW_EXPORT unsigned int CadHost_getSelectionHandle(int index)
{
    auto object = Drawing_FromId(ObjectId{ selectionManager.selectionSet.at(index) });
    return object != nullptr ? Drawing_GlobalId(object).low : 0;
}

// The current drawing's view in the host's listing: the paper's view (ViewsEnum) and the document's visual style
// (CadVisualStyles).
CW_EXPORT int CadHost_getPaperView() { return currentPaper.viewId; }

CW_EXPORT int CadHost_getVisualStyle() { return docService.visualStyle; }

// Whether the drawing's view is the axonometric one (IWoAcsonGenerator.SetAcsonView).
CW_EXPORT int CadHost_isAcsonView() { return woAcsonGenerator.acsonView ? 1 : 0; }
