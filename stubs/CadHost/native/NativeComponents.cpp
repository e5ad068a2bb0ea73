// Stand-in for the native components of the CAD host's core (see CadHostNative.h), which AcrxCoreService_getIface
// hands out by the name of the add-in's [NativeComponent] interface. Each is a C++ object whose virtual methods lie
// in the vtable order in which the add-in's wrapper generator (021 MethodGenerator) calls them: the methods of the
// base interfaces first, then the interface's own, overloads of one name in reverse order ("mono ncad.exe --vtables"
// prints them). Only the methods the add-in calls are written; a slot before them that it does not call is a
// placeholder (SLOT) that says so on the error output and answers 0.
#include "CadHostNative.h"
#include <cstdio>
#include <cctype>
#include <vector>

namespace
{
    long NotInStandIn(const char* member)
    {
        std::fprintf(stderr, "%s is not in the CAD host stand-in\n", member);
        return 0;
    }

#define SLOT(index, member) virtual long Slot##index() { return NotInStandIn(member); }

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
    struct CadCommandService : WlAppModuleComponent
    {
        virtual void AddCommand(ArxString* groupName, ArxString* commandName, int flag, void (*function)()) = 0;
    };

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
            commands.push_back({ groupName->data->value, commandName->data->value, flag, function });
        }
    };

    // IEngProjectService: the host's project of drawings. The stand-in has no project open, so a command locks no
    // project documents.
    struct EngProjectService : WlAppModuleComponent
    {
        SLOT(5, "IEngProjectService.OpenProject")
        SLOT(6, "IEngProjectService.CloseProject")
        SLOT(7, "IEngProjectService.SaveProject")
        virtual bool IsProjectOpened() = 0;
        SLOT(9, "IEngProjectService.AddNewPaper")
        SLOT(10, "IEngProjectService.AddExistingPaper")
        SLOT(11, "IEngProjectService.RemPaper(int)")
        SLOT(12, "IEngProjectService.RemPaper(string)")
        SLOT(13, "IEngProjectService.GetPaperList")
        SLOT(14, "IEngProjectService.HasPaper")
        SLOT(15, "IEngProjectService.CheckCanOpenFile")
        SLOT(16, "IEngProjectService.GetPaperId")
        SLOT(17, "IEngProjectService.GetPaperName")
        SLOT(18, "IEngProjectService.ShowPaperInner")
        SLOT(19, "IEngProjectService.HidePaper")
        SLOT(20, "IEngProjectService.IsPaperVisible")
        SLOT(21, "IEngProjectService.isCurrentPageInProject")
        SLOT(22, "IEngProjectService.IsQuiescentState")
        SLOT(23, "IEngProjectService.IsCurPaperPrisarix")
        SLOT(24, "IEngProjectService.IsClosePossible")
        SLOT(25, "IEngProjectService.GetPaperData")
        SLOT(26, "IEngProjectService.SetPaperData")
        SLOT(27, "IEngProjectService.GetPaperFormats")
        SLOT(28, "IEngProjectService.GetPaperFormat")
        SLOT(29, "IEngProjectService.ActivateCadWindowInner")
        SLOT(30, "IEngProjectService.GetCadWindowHandle")
        virtual void LockProjectDocs() = 0;
        virtual void UnlockProjectDocs() = 0;
    };

    struct EngProjectServiceStandIn : Component<EngProjectService>
    {
        int lockCount = 0;
        EngProjectServiceStandIn() : Component("EngProjectService") {}
        bool IsProjectOpened() override { return false; }
        void LockProjectDocs() override { ++lockCount; }
        void UnlockProjectDocs() override
        {
            if (lockCount > 0) --lockCount;
        }
    };

    // ICwCadDocService: the host's documents. The stand-in has one drawing, which is the current one.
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
    };

    struct CwCadDocServiceStandIn : Component<CwCadDocService>
    {
        CwCadDocServiceStandIn() : Component("CwCadDocService") {}
        ErrCode GetCurrentDwg(ArxString* fileName) override
        {
            fileName->data->value = u"Drawing1.dwg";
            return sOK;
        }
    };

    // IAcadHighlightManager: the host's console (its command line), which the stand-in writes to the output.
    struct AcadHighlightManager : WlAppModuleComponent
    {
        SLOT(5, "IAcadHighlightManager.HighlightObjects")
        SLOT(6, "IAcadHighlightManager.HighlightObjectsWithOlds")
        SLOT(7, "IAcadHighlightManager.UnhighlightObjects")
        SLOT(8, "IAcadHighlightManager.WaitUserResponce")
        virtual void AcadConsolePrint(ArxString* prompt) = 0;
    };

    struct AcadHighlightManagerStandIn : Component<AcadHighlightManager>
    {
        AcadHighlightManagerStandIn() : Component("AcadHighlightManager") {}
        void AcadConsolePrint(ArxString* prompt) override
        {
            std::string text;
            for (char16_t c : prompt->data->value) text.push_back(c < 128 ? static_cast<char>(c) : '?');
            std::printf("console: %s\n", text.c_str());
            std::fflush(stdout);
        }
    };

    // IAcadDBSetter: constructed as the add-in starts; the stand-in has none of its methods yet, each answers that it
    // is not in the stand-in.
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
        SLOT(13, "IAcadDBSetter.SetDataBase(Int32)")
        SLOT(14, "IAcadDBSetter.SetDataBase(String)")
        SLOT(15, "IAcadDBSetter.RemDataBase")
        SLOT(16, "IAcadDBSetter.IsOpenedDB(Int32)")
        SLOT(17, "IAcadDBSetter.IsOpenedDB(String)")
        SLOT(18, "IAcadDBSetter.IsCurrentDoc")
        SLOT(19, "IAcadDBSetter.GetCurrentPaperName")
        SLOT(20, "IAcadDBSetter.GetCurrentPaperId")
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

    struct AcadDBSetterStandIn : Component<AcadDBSetter>
    {
        AcadDBSetterStandIn() : Component("AcadDBSetter") {}
    };

    // ICwCadSelectionManager: the user's picks in the drawing. The stand-in host has no user at its drawing, so no
    // pick is answered yet.
    struct CwCadSelectionManager : WlAppModuleComponent
    {
        SLOT(5, "ICwCadSelectionManager.ZoomObjects")
        SLOT(6, "ICwCadSelectionManager.SelectEntity(keyWords)")
        SLOT(7, "ICwCadSelectionManager.SelectEntity")
        SLOT(8, "ICwCadSelectionManager.SelectEntitySet")
        SLOT(9, "ICwCadSelectionManager.SelectEntityOnLayer")
        SLOT(10, "ICwCadSelectionManager.SelectEntityInsidePolygon")
        SLOT(11, "ICwCadSelectionManager.SelectEntityOnScreen")
        SLOT(12, "ICwCadSelectionManager.SelectWo(prompt)")
        SLOT(13, "ICwCadSelectionManager.SelectWo")
        SLOT(14, "ICwCadSelectionManager.SelectWoSet(prompt, cleanSS)")
        SLOT(15, "ICwCadSelectionManager.SelectWoSet")
        SLOT(16, "ICwCadSelectionManager.SelectWoInsidePolygon")
        SLOT(17, "ICwCadSelectionManager.SelectBlock(refId)")
        SLOT(18, "ICwCadSelectionManager.SelectBlock")
        SLOT(19, "ICwCadSelectionManager.GetGlobalId")
        SLOT(20, "ICwCadSelectionManager.GetGlobalIds")
        SLOT(21, "ICwCadSelectionManager.SelectCurve")
        SLOT(22, "ICwCadSelectionManager.SelectUserPoint(prevPos)")
        SLOT(23, "ICwCadSelectionManager.SelectUserPoint(isOsnap)")
        SLOT(24, "ICwCadSelectionManager.SelectUserPoint")
        SLOT(25, "ICwCadSelectionManager.SelectAngle")
        SLOT(26, "ICwCadSelectionManager.GetObjectsSs")
        SLOT(27, "ICwCadSelectionManager.SetObjectsSs")
        SLOT(28, "ICwCadSelectionManager.RefreshBlockReference")
        SLOT(29, "ICwCadSelectionManager.BreakUserInput")
        SLOT(30, "ICwCadSelectionManager.PauseUserInput")
    };

    struct CwCadSelectionManagerStandIn : Component<CwCadSelectionManager>
    {
        CwCadSelectionManagerStandIn() : Component("CwCadSelectionManager") {}
    };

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

    // ICwDatabaseInfo: not called at the start; each method says so when it is.
    struct CwDatabaseInfo : WlAppModuleComponent
    {
        SLOT(5, "ICwDatabaseInfo.GetPaperData")
        SLOT(6, "ICwDatabaseInfo.SetPaperData")
        SLOT(7, "ICwDatabaseInfo.GetPaperId")
        SLOT(8, "ICwDatabaseInfo.GetPaperViewId")
        SLOT(9, "ICwDatabaseInfo.SetPaperViewId")
        SLOT(10, "ICwDatabaseInfo.GetPaperCadUnit")
        SLOT(11, "ICwDatabaseInfo.SetPaperCadUnit")
        SLOT(12, "ICwDatabaseInfo.GetPaperScale")
        SLOT(13, "ICwDatabaseInfo.SetPaperScale")
        SLOT(14, "ICwDatabaseInfo.GetPaperName")
        SLOT(15, "ICwDatabaseInfo.SetPaperName")
        SLOT(16, "ICwDatabaseInfo.GetPaperScaleToUnit")
    };

    struct CwDatabaseInfoStandIn : Component<CwDatabaseInfo>
    {
        CwDatabaseInfoStandIn() : Component("CwDatabaseInfo") {}
    };

    // IAcadEventChecker: not called at the start; each method says so when it is.
    struct AcadEventChecker : WlAppModuleComponent
    {
        SLOT(5, "IAcadEventChecker.BeginQState")
        SLOT(6, "IAcadEventChecker.CheckEvents")
        SLOT(7, "IAcadEventChecker.CommandEnded")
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
        SLOT(20, "IAcadEventChecker.SetSilentMode")
        SLOT(21, "IAcadEventChecker.IsSilentMode")
    };

    struct AcadEventCheckerStandIn : Component<AcadEventChecker>
    {
        AcadEventCheckerStandIn() : Component("AcadEventChecker") {}
    };

    // IWoWrapFactory: not called at the start; each method says so when it is.
    struct WoWrapFactory : WlAppModuleComponent
    {
        SLOT(5, "IWoWrapFactory.CreateWoWrapper")
        SLOT(6, "IWoWrapFactory.CreateDoWrapper")
        SLOT(7, "IWoWrapFactory.DestroyWoWrapper")
        SLOT(8, "IWoWrapFactory.DestroyDoWrapper")
        SLOT(9, "IWoWrapFactory.IsWiseObject")
        SLOT(10, "IWoWrapFactory.IsDataObject")
        SLOT(11, "IWoWrapFactory.CheckOnEmpty")
    };

    struct WoWrapFactoryStandIn : Component<WoWrapFactory>
    {
        WoWrapFactoryStandIn() : Component("WoWrapFactory") {}
    };

    // IEngWoFactory: not called at the start; each method says so when it is.
    struct EngWoFactory : WlAppModuleComponent
    {
        SLOT(5, "IEngWoFactory.CreateWo")
        SLOT(6, "IEngWoFactory.DeleteWo")
        SLOT(7, "IEngWoFactory.DrawWoMode")
        SLOT(8, "IEngWoFactory.IsAliveWo")
        SLOT(9, "IEngWoFactory.IsAliveObject")
        SLOT(10, "IEngWoFactory.GetWo")
        SLOT(11, "IEngWoFactory.ReleaseWo")
        SLOT(12, "IEngWoFactory.GetWoType")
        SLOT(13, "IEngWoFactory.GetIdByHandle")
        SLOT(14, "IEngWoFactory.GetHandleById")
        SLOT(15, "IEngWoFactory.GetVidByOid")
        SLOT(16, "IEngWoFactory.GetWoOwnerId")
        SLOT(17, "IEngWoFactory.GetWoMasterLevel")
        SLOT(18, "IEngWoFactory.IsWo")
    };

    struct EngWoFactoryStandIn : Component<EngWoFactory>
    {
        EngWoFactoryStandIn() : Component("EngWoFactory") {}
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

    CwProtectionManagerStandIn protectionManager;
    CadCommandServiceStandIn commandService;
    EngProjectServiceStandIn projectService;
    CwCadDocServiceStandIn docService;
    AcadHighlightManagerStandIn highlightManager;
    AcadDBSetterStandIn acadDBSetter;
    CwCadSelectionManagerStandIn selectionManager;
    WoNodeCheckerStandIn woNodeCheckerStandIn;
    WoHLLinkerManagerStandIn woHLLinkerManagerStandIn;
    CwDatabaseInfoStandIn cwDatabaseInfoStandIn;
    AcadEventCheckerStandIn acadEventCheckerStandIn;
    WoWrapFactoryStandIn woWrapFactoryStandIn;
    EngWoFactoryStandIn engWoFactoryStandIn;
    EngDoFactoryStandIn engDoFactoryStandIn;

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
    if (interfaceName == u"ICadCommandService") return &commandService;
    if (interfaceName == u"IEngProjectService") return &projectService;
    if (interfaceName == u"ICwCadDocService") return &docService;
    if (interfaceName == u"IAcadHighlightManager") return &highlightManager;
    if (interfaceName == u"IAcadDBSetter") return &acadDBSetter;
    if (interfaceName == u"ICwCadSelectionManager") return &selectionManager;
    if (interfaceName == u"IWoNodeChecker") return &woNodeCheckerStandIn;
    if (interfaceName == u"IWoHLLinkerManager") return &woHLLinkerManagerStandIn;
    if (interfaceName == u"ICwDatabaseInfo") return &cwDatabaseInfoStandIn;
    if (interfaceName == u"IAcadEventChecker") return &acadEventCheckerStandIn;
    if (interfaceName == u"IWoWrapFactory") return &woWrapFactoryStandIn;
    if (interfaceName == u"IEngWoFactory") return &engWoFactoryStandIn;
    if (interfaceName == u"IEngDoFactory") return &engDoFactoryStandIn;
    return nullptr;
}

// The host's own command line (not an entry point of the add-in): the commands the add-in added, and running one
// by its name (case-insensitive, as a CAD command line takes it). Returns 0 when no command has that name.
CW_EXPORT int CadHost_getCommandCount() { return static_cast<int>(commandService.commands.size()); }

CW_EXPORT const wchar16* CadHost_getCommandName(int index) { return commandService.commands.at(index).name.c_str(); }

CW_EXPORT int CadHost_runCommand(const wchar16* name)
{
    for (const auto& command : commandService.commands)
    {
        if (SameName(command.name, FromWide(name)))
        {
            command.function();
            return 1;
        }
    }
    return 0;
}
