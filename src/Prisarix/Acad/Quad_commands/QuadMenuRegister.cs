using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Prisarix.Acad.CadContextMenu;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.Acad.Quad_commands
{
#if BRX || BDR
    [Component]
    public sealed class QuadMenuRegister : CwComponent
    {
        private readonly IQuadMenuProvider _quadMenuProvider;

        private readonly WoUpQuadMenuManagerMethods _woUpQuadMenuManagerMethods;

        public QuadMenuRegister(IQuadMenuProvider quadMenuProvider)
        {
            Guard.ThrowIf.Argument.IsNull(quadMenuProvider, nameof(quadMenuProvider));

            _quadMenuProvider = quadMenuProvider;

            _woUpQuadMenuManagerMethods = new WoUpQuadMenuManagerMethods
            {
                GetQuadMenuItemsFuncPtr = GetQuadMenuItems,
                GetQuadMenuItemsFromIdsFuncPtr = GetQuadMenuItemsFromIds
            };
        }

        [DllImport("CwBricsGate.brx", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void IWoUpQuadMenuManager_setMethods(WoUpQuadMenuManagerMethods methods);

        [DllImport("CwBricsGate.brx", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void IWoUpQuadMenuManagerRegistrator_registerGroups(QuadMenuGroupDto[] dtos, int size);

        [DllImport("CwBricsGate.brx", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void IWoUpQuadMenuManagerRegistrator_unregisterGroups();

        public override void Activate()
        {
            if (CwPlatform.CadPlatform != CadPlatform.Bricscad)
                return;

            IWoUpQuadMenuManager_setMethods(_woUpQuadMenuManagerMethods);

            var groups = _quadMenuProvider.GetGroups();
            IWoUpQuadMenuManagerRegistrator_registerGroups(groups, groups.Length);
        }

        public override void Deactivate()
        {
            if (CwPlatform.CadPlatform == CadPlatform.Bricscad)
                IWoUpQuadMenuManagerRegistrator_unregisterGroups();
        }

        private ErrCode GetQuadMenuItemsFromIds([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] GlobalId[] objIds, int idsSize, [MarshalAs(UnmanagedType.LPWStr)] string groupId, IntPtr menuItems)
        {
            Guard.ThrowIf.Argument.IsNull(objIds, nameof(objIds));
            Guard.ThrowIf.Argument.IsNull(groupId, nameof(groupId));

            var commands = _quadMenuProvider.GetCommands(groupId, objIds);
            var menuItemsArray = new QuadMenuItemArrayWrapper(menuItems);
            menuItemsArray.AddRange(commands);

            return ErrCode.Ok;
        }

        private ErrCode GetQuadMenuItems([MarshalAs(UnmanagedType.LPWStr)] string groupId, IntPtr menuItems)
        {
            Guard.ThrowIf.Argument.IsNull(groupId, nameof(groupId));

            var commands = _quadMenuProvider.GetCommands(groupId);
            var menuItemsArray = new QuadMenuItemArrayWrapper(menuItems);
            menuItemsArray.AddRange(commands);

            return ErrCode.Ok;
        }

        #region Nested types

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate ErrCode GetQuadMenuItemsDelegate([MarshalAs(UnmanagedType.LPWStr)] string groupId, IntPtr menuItems);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate ErrCode GetQuadMenuItemsFromIdsDelegate([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] GlobalId[] objIds, int idsSize,
            [MarshalAs(UnmanagedType.LPWStr)]string groupId, IntPtr menuItems);

        private struct WoUpQuadMenuManagerMethods
        {
            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetQuadMenuItemsDelegate GetQuadMenuItemsFuncPtr;

            [MarshalAs(UnmanagedType.FunctionPtr)]
            internal GetQuadMenuItemsFromIdsDelegate GetQuadMenuItemsFromIdsFuncPtr;
        }

        #endregion
    }
#endif
}
