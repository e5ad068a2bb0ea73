/*
 * Supplies the property-grid toolbar for trace cuts. It holds one localized Update button, and a
 * click regenerates the drawing of the first selected ScsTraceCut through the injected draw
 * service.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Canals.GcCutWizard;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.SCS
{
    class ScsTraceCutMenu : IPropertyGridMenuProvider
    {
	    public ScsTraceCutMenu(IScsCutDrawService scsCutDrawService)
	    {
		    _scsCutDrawService = scsCutDrawService;
	    }

	    private void UpdateButtonClick(object sender, PropertyGridButtonEventArg eventArgs)
	    {
			// When the selection holds no ScsTraceCut, the click does nothing.
			var scsTraceCut = eventArgs.GetFirst<ScsTraceCut>();
		    if (scsTraceCut is not null)
			    _scsCutDrawService.Generate(scsTraceCut);
	    }

        private readonly IScsCutDrawService _scsCutDrawService;
        public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
        {
            // Every call creates a new button and subscribes its handler; the objs list is not
            // consulted.
            var list = new List<PropertyGridButtonCommandItem>();
			var updateButton = new PropertyGridButtonCommandItem
			{
				AutomationId = "_updateButton",
				Image = ObjectLib.WireCommon.Db.Images.Refresh,
				Text = LocalizationManager.Localize(PlatformLocalizationDictionary.BUTTON_UPDATE)
			};

			updateButton.Click += UpdateButtonClick;
            list.Add(updateButton);
            return list;
        }
    }
}
