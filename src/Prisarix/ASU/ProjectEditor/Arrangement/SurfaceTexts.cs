/*
 * Picks localized captions and warnings by placement surface kind. Each public extension passes
 * three dictionary keys (panel, door and rack) to Of. Of takes the door key for Door, the rack key
 * for Rack, and the panel key for any other value, then localizes it. OnRail, RailWithDevices and
 * WithoutEnclosure pass the same key in the panel and rack slots, so their wording is the same on
 * both surfaces. WithoutEnclosure is the only method that reads an ArrangedSurface rather than a
 * side, and it chooses between size wording and unit-count wording.
 */
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Подписи и предупреждения, зависящие от вида поверхности расстановки.</summary>
    internal static class SurfaceTexts
    {
        /// <summary>Название вида поверхности.</summary>
        public static string Title(this AsuPlacementSurface side) => Of(side, AsuProjectEditorLocalizationDictionary.ВидПанели, AsuProjectEditorLocalizationDictionary.ВидДвери, AsuProjectEditorLocalizationDictionary.ВидСтойки);

        /// <summary>Подпись расположения на поверхности.</summary>
        public static string OnSide(this AsuPlacementSurface side) => Of(side, AsuProjectEditorLocalizationDictionary.НаПанели, AsuProjectEditorLocalizationDictionary.НаДвери, AsuProjectEditorLocalizationDictionary.НаСтойке);

        /// <summary>Подпись рейки с её номером.</summary>
        public static string OnRail(this AsuPlacementSurface side, int number) => string.Format(Of(side, AsuProjectEditorLocalizationDictionary.НаРейке_0, AsuProjectEditorLocalizationDictionary.НаРейке_0_Двери, AsuProjectEditorLocalizationDictionary.НаРейке_0), number);

        /// <summary>Подпись поверхности без корпуса из базы: размер или число юнитов.</summary>
        public static string WithoutEnclosure(this ArrangedSurface surface)
        {
            // The guard comes before Field and Side are read, so a null surface throws an argument
            // error instead of a null dereference.
            Guard.ThrowIf.Argument.IsNull(surface, nameof(surface));

            // With no unit field, the surface is described by its size: Width fills placeholder 0
            // and Height fills placeholder 1. Side still picks the key, and a Rack side without a
            // field gets the panel wording because the rack slot repeats the panel key.
            if (surface.Field is not { } field)
                return string.Format(Of(surface.Side, AsuProjectEditorLocalizationDictionary.БезКорпусаПанель_0_1, AsuProjectEditorLocalizationDictionary.БезКорпусаДверь_0_1, AsuProjectEditorLocalizationDictionary.БезКорпусаПанель_0_1), surface.Size.Width, surface.Size.Height);

            // With a field, Side is ignored and only field.Units fills the single placeholder; a
            // field of 42 units yields the ШкафаНетВБазе_0 text with 42 in it.
            return string.Format(LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.ШкафаНетВБазе_0), field.Units);
        }

        /// <summary>Команда снятия с поверхности.</summary>
        public static string Unplace(this AsuPlacementSurface side) => Of(side, AsuProjectEditorLocalizationDictionary.УбратьСПанели, AsuProjectEditorLocalizationDictionary.УбратьСДвери, AsuProjectEditorLocalizationDictionary.УбратьСоСтойки);

        /// <summary>Предупреждение о рейке с устройствами.</summary>
        public static string RailWithDevices(this AsuPlacementSurface side) => Of(side, AsuProjectEditorLocalizationDictionary.РейкаСУстройствами, AsuProjectEditorLocalizationDictionary.РейкаДвериСУстройствами, AsuProjectEditorLocalizationDictionary.РейкаСУстройствами);

        /// <summary>Добавить рейку: на панель, на дверь или на стойку.</summary>
        public static string AddRail(this AsuPlacementSurface side) => Of(side, AsuProjectEditorLocalizationDictionary.ДобавитьРейкуИзБазы, AsuProjectEditorLocalizationDictionary.ДобавитьРейкуНаДверьИзБазы, AsuProjectEditorLocalizationDictionary.ДобавитьРейку19ИзБазы);

        /// <summary>Добавить короб: на панель, на дверь или органайзер на стойку.</summary>
        public static string AddDuct(this AsuPlacementSurface side) => Of(side, AsuProjectEditorLocalizationDictionary.ДобавитьКоробИзБазы, AsuProjectEditorLocalizationDictionary.ДобавитьКоробНаДверьИзБазы, AsuProjectEditorLocalizationDictionary.ДобавитьОрганайзерИзБазы);

        /// <summary>Текст из словаря по виду поверхности.</summary>
        private static string Of(AsuPlacementSurface side, AsuProjectEditorLocalizationDictionary plate, AsuProjectEditorLocalizationDictionary door, AsuProjectEditorLocalizationDictionary rack) => LocalizationManagerExtension.GetLocalizedString(side switch { AsuPlacementSurface.Door => door, AsuPlacementSurface.Rack => rack, _ => plate });
    }
}
