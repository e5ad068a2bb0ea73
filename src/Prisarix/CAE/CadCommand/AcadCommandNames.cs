namespace Prisarix.CAE.CadCommand
{
    /// <summary>
    /// Names of the CAD commands and of the toolbars (command groups) they are registered in; each
    /// constant's value is its own name, as the CAD host knows it.
    /// </summary>
    public static class AcadCommandNames
    {
        public const string CWP_CAE_TOOLBAR_CMDS = "CWP_CAE_TOOLBAR_CMDS";
        public const string CWP_OPS_TOOLBAR_CMDS = "CWP_OPS_TOOLBAR_CMDS";
        public const string CWP_SCS_TOOLBAR_CMDS = "CWP_SCS_TOOLBAR_CMDS";
        public const string CWP_TOOLBAR_CMDS = "CWP_TOOLBAR_CMDS";
        public const string CW_BM = "CW_BM";
        public const string CW_CAD_TOOLBAR_CMDS = "CW_CAD_TOOLBAR_CMDS";
        public const string CW_CAE_TOOLBAR_CMDS = "CW_CAE_TOOLBAR_CMDS";
        public const string CW_DATABASE = "CW_DATABASE";
        public const string CW_DIAGNOSTICS = "CW_DIAGNOSTICS";
        public const string CW_IFC_TYPES_SETTINGS = "CW_IFC_TYPES_SETTINGS";
        public const string CW_SHOW_HELP = "CW_SHOW_HELP";
        public const string CW_SHOW_PROPERTIES = "CW_SHOW_PROPERTIES";
        public const string CW_SHOW_VERTICAL_STRUCTURES_WIZARD = "CW_SHOW_VERTICAL_STRUCTURES_WIZARD";
        public const string CW_THROW_EXCEPTION = "CW_THROW_EXCEPTION";
        public const string CW_TOOLBAR_CMDS = "CW_TOOLBAR_CMDS";
        public const string CW_UGOBASE = "CW_UGOBASE";
        public const string CW_UGOPROP = "CW_UGOPROP";
        public const string CW_UGOSETPP = "CW_UGOSETPP";
        public const string CW_USED_MEM = "CW_USED_MEM";
        public const string CW_VIEWNET3D = "CW_VIEWNET3D";
    }
}
