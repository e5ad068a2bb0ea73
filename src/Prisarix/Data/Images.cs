namespace Prisarix.Data
{
    /// <summary>
    /// Коды иконок
    /// </summary>
    public enum Images
    {
        /// <summary>
        /// Names of icon resources; members with the N suffix form a separate icon set alongside
        /// the unsuffixed ones.
        /// </summary>
        dbs,
        DbAddIn,
        DbAdd,
        NewDocumentHS,
        openHS,
        Delete,
        EditTableHS,
        DbBarrel,
        Gear,
        DbAdd_1,
        Delete_1,
        DbEdit,
        DdList,
        HelpContents,
        addDBaseN,
        dbN,
        dbsN,
        DeleteN,
        EditTableHSN,
        GearN,
        NewDocumentHSN,
        folderOpenN,
        SortN,
        database_refresh,
        table_multiple,
        dbManager,
        ImportDir,
        ImportFile,
        ImportExport,
        Export,
        NewElement,
        ExistingElement,
        ConflictedObject,
        CorrectObject,
        RemoveProfile,
        ConfigureProfile,
        CreateNewProfile,
        AddProfile,
        ImportProfile,

        // Pictures the callers name; appended, so the values above keep their numbers.
        Add3,
        Remove,
        ArrowUp,
        ArrowDown,
        Description,
        DescriptionAndWarnings,
        UnderCheck,
        UpdaterNew,
        МаркерСписка,
        МаркерСписка_Стрелка_25,
        // Property page button icons of the alarm devices.
        folder_open,
        SearchDev2,
        IconEdit,
        Help,
        Create,
        Modify,
        // Property page button icons of the CAE device and utility unit database links.
        AcadProjectDeviceSet,
        Database,

        // Members the callers name beyond the ones above.
        id_card_16x16,
        Category,
        Serie,
        Ok,
        CompressIcon,

        // The wire parts' property grid and context menu buttons.
        Search,
        Reverse,
        ContainCanalGlyph,
        DbLink,
        MenuAdd
    }
}
