namespace Prisarix.Electrica
{
    /// <summary>
    /// Members are named as they stand, including the lowercase list.
    /// </summary>
    public enum Images
    {
        RtmCalc,
        Check,
        list,

        // Icons of the property page buttons and menu items of the Electrica objects
        BusShinkaDelete,
        Button16_ChangeItem,
        ButtonDots,
        CAE_IMAGE_REPLACE,
        ChecklistDbIcon,
        DataBaseView,
        DataForm16x16,
        Db,
        DbSelect,
        Dictionary,
        EDIT_PNG,
        Edit,
        Find,
        ObjectSelector32,
        Properties_BusType,
        SelectRefItem,
        SenseAllFlangeButtonIcon,
        connector,
        iconBrowseSmall,
        nslbl_default,

        // Members the callers name beyond the ones above.
        BeenTool16,
        CONS_SE,
        ELSwitchExit,
        NKU_POINT,
        ShellSection,
        SmallCopy,
        plus,
        Закрыто,
        Открыто,
        Plus
    }
}
