/*
 * Shows the noise-level reference table in a modal grid and returns the noise level of the row the
 * user picks. The table is fetched from the table service on each call. The dialog opens over the
 * owner that the dialog stack supplies. The form is disposed after either return.
 */
using Prisarix.Kit.Editors;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Forms;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.GostTable
{
    /// <summary>
    /// Выбор эквивалентных уровней шума для помещения, устройств
    /// </summary>
    public sealed class NoiseLevelSelector : ISelectObjectEditorSelector
    {
        /// <summary>
        /// Создает экземпляр
        /// </summary>
        /// <param name="tableService">Экземпляр сервиса таблиц.</param>
        /// <param name="dialogStack">Экземпляр сервиса для доступа к выбору диалогов для владельцев</param>
        public NoiseLevelSelector(IOpsTableService tableService, IDialogStack dialogStack)
        {
            Guard.ThrowIf.Argument.IsNull(tableService, nameof(tableService));
	        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
	        _tableService = tableService;
			_dialogStack = dialogStack;
        }

        /// <summary>
        /// Вызывает выбор уровня шума
        /// </summary>
        public object Select()
        {
            // Fetched on every Select call, not cached, so the grid shows the table's current
            // records each time.
            var table = _tableService.GetTable(OpsTableEnum.NOISE_LEVEL_REFERENCE);
            using (var dataGridSelectorForm = new DataGridObjectSelectorForm(ObjectLibOpsLocalizationDictionary.OpsSchemaElementLibrary.GetLocalizedString(), table.TableName))
            {
                // The grid is filled using the table's own record type and its current record
                // list.
                dataGridSelectorForm.DataGrid.SetData(table.TypeOfRecord, table.RecordList);
                // Any result other than OK returns null, and NoiseLevelEditor treats null as no
                // choice.
                if (dataGridSelectorForm.ShowDialogOnOwner(_dialogStack) != System.Windows.Forms.DialogResult.OK)
                    return null;
                // Returns a boxed double. It returns null when nothing is selected or when the
                // selected object is not a NoiseLevelReferenceRecord.
                return (dataGridSelectorForm.DataGrid.SelectedObject as NoiseLevelReferenceRecord)?.NoiseLevel;
            }
        }
        #region Поля

        private readonly IOpsTableService _tableService;
		private readonly IDialogStack _dialogStack;
		
		#endregion
	}
}
