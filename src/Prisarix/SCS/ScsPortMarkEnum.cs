namespace Prisarix.SCS
{
    /// <summary>
    /// The parts a port mark is composed of.
    /// </summary>
    public enum ScsPortMarkEnum
    {
        MR_BUILDING_NUM,
        MR_FLOOR_NUM,
        MR_SHELL_NUM,
        MR_SHELL_NAME,
        MR_PANEL_NUM,
        MR_PANEL_NAME,
        MR_SHELL_PORT,
        MR_ROOM,
        MR_WP_MARK,
        MR_WP_GL_NUM,
        MR_WP_RM_NUM,
        MR_PORT_MARK,
        MR_PORT_NUM
    }
}
