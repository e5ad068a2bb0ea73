namespace Prisarix.SCS
{
    /// <summary>
    /// Role of a patch panel in the structured cabling system.
    /// </summary>
    public enum ScsPanelTypeEnum
    {
        SCS_CROSS,
        MAIN_CROSS,
        INTERMEDIATE_CROSS,
        PHONE_CROSS,
        SECOND_VIEW
    }
}
