// Stand-in for the native components of the CAD host's core (see CadHostNative.h), which AcrxCoreService_getIface
// hands out by the name of the add-in's [NativeComponent] interface. Each is a C++ object whose virtual methods lie
// in the vtable order in which the add-in's wrapper generator (021 MethodGenerator) calls them: the methods of the
// base interfaces first, then the interface's own, in declaration order. Only the methods the add-in calls do work.
#include "CadHostNative.h"
#include <cstdio>
#include <cctype>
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

    CwProtectionManagerStandIn protectionManager;
    CadCommandServiceStandIn commandService;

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
