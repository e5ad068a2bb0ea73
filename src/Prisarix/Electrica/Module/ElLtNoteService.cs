/*
 * Places a callout for a set of selected light fixtures, showing their count, fixture name and
 * mounting height. The user picks objects, the ElLighting ones are collected, and each is compared
 * with the first. A difference in database id or mounting height shows a warning and no note is
 * created. Otherwise the note text is built from the first fixture and passed to the attribute
 * manager together with the note service's shift.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Electrica.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica.Module;

[Component]
public sealed class ElLtNoteService : IElLtNoteService
{
    private readonly INoteService _noteService;

    private readonly IMessageBox _messageBox;

    private readonly IScaledSelectionService _acadServicesScaledSelection;

    private readonly IWoAttributeManager _woAttributeManager;

    private readonly IAcadNetFactory _netFactory;

    public ElLtNoteService(INoteService noteService, IMessageBox messageBox,
        IScaledSelectionService acadServicesScaledSelection,
        IWoAttributeManager woAttributeManager, IAcadNetFactory netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(noteService);
        Guard.ThrowIf.Argument.IsNull(messageBox);
        Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection);
        Guard.ThrowIf.Argument.IsNull(woAttributeManager);
        _noteService = noteService;
        _messageBox = messageBox;
        _acadServicesScaledSelection = acadServicesScaledSelection;
        _woAttributeManager = woAttributeManager;
        _netFactory = netFactory;
    }

    public void CreateNotes()
    {
        var gIds = _acadServicesScaledSelection.SelectWoSet("\n" +
                                                            ElectricaCoreLocalizationDictionary
                                                                .УкажитеГруппуСветильников
                                                                .GetLocalizedString());
        // Only a null selection returns here; an empty array falls through and ends at the count
        // check below.
        if (gIds == null) return;
        var childLights = new List<ElLighting>();
        var net = _netFactory.NewNet();
        for (var i = 0; i < gIds.Length; i++)
        {
            var gId = gIds[i];
            if (gId.IsNull) continue;
            if (net.OpenObject(gId) is ElLighting light) childLights.Add(light);
        }

        if (childLights.Count == 0) return;

        // The first fixture is the reference: every other fixture is compared with it, not with
        // its neighbours.
        var lampOwner = childLights[0];
        var isEqualLampType = true;
        var isEqualHeight = true;

        for (var i = 1; i < childLights.Count; i++)
        {
            var light = childLights[i];
            if (light.DbId != lampOwner.DbId)
                isEqualLampType = false;

            // Heights are compared within a tolerance by EqualsWithEpsilon rather than by exact
            // equality.
            if (!light.MountingHeightMm.EqualsWithEpsilon(lampOwner.MountingHeightMm))
                isEqualHeight = false;
        }

        // An empty string from GetErrorMessage means all fixtures matched, and the note is
        // created.
        var error = GetErrorMessage(isEqualHeight, isEqualLampType);

        if (!string.IsNullOrEmpty(error))
        {
            _messageBox.Show(
                error,
                ElectricaCoreLocalizationDictionary.ОшибкаПриСозданииВыноски.GetLocalizedString(),
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
            return;
        }

        CreateNotes(childLights);
    }

    /// <summary>
    /// Expects a non-empty list; the first fixture supplies both the name and the height shown for
    /// the whole group.
    /// </summary>
    private void CreateNotes(IReadOnlyList<ElLighting> lights)
    {
        var lamp = lights[0];

        var strings = new string[2];

        // For example, four fixtures named X give "4 x X"; an empty database name is replaced by
        // the localized no-name text.
        strings[0] = lights.Count + " x " + (string.IsNullOrEmpty(lamp.Db.DbName)
            ? ElectricaCoreLocalizationDictionary.НетИмени
                .GetLocalizedString()
            : lamp.Db.DbName);

        // The height is rounded to two decimals before formatting (2500.456 becomes 2500.46) and
        // then inserted into the localized millimetre template.
        strings[1] = string.Format(ElectricaCoreLocalizationDictionary._0_Мм
            .GetLocalizedString(), DoubleParser.ToString(System.Math.Round(lamp.MountingHeightMm, 2), null));


        _woAttributeManager.AddNote(
            (int)GridTable.ltTermsGrid,
            string.Empty,
            -1,
            strings,
            true,
            _noteService.NoteShift);
    }

    #region Privates

    /// <summary>
    /// When both differ, a combined message is returned; otherwise height is checked before type,
    /// and an empty string means no error.
    /// </summary>
    private string GetErrorMessage(bool isEqualHeight, bool isEqualType)
    {
        if (!isEqualHeight && !isEqualType)
            return ElectricaCoreLocalizationDictionary
                .ВыделенныеСветильникиИмеютРазныеТипыИВысотыУстановки.GetLocalizedString();

        if (!isEqualHeight)
            return ElectricaCoreLocalizationDictionary
                .ВыделенныеСветильникиИмеютРазныеВысотыУстановки.GetLocalizedString();

        if (!isEqualType)
            return ElectricaCoreLocalizationDictionary.ВыделенныеСветильникиИмеютРазныеТипы
                .GetLocalizedString();

        return string.Empty;
    }

    #endregion
}
