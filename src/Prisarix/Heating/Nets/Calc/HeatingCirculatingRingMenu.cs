/*
 * Adds a single show-on-plan button to the property grid for a circulation ring. Clicking it
 * closes the hosting structure form without reopening it. After the form has closed, it highlights
 * the ring's referenced drawing objects in blue-violet without zooming, but only when the ring
 * belongs to the current paper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.CAE;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Calc
{
    internal sealed class HeatingCirculatingRingMenu : IPropertyGridMenuProvider
    {
        /// <summary>
        /// Both services are resolved once in the constructor and throw there if they are not
        /// registered.
        /// </summary>
        private readonly ICadShowOnPlanService _cadShowOnPlanService;
        private readonly IAcadDBSetter _acadDBSetter;

        public HeatingCirculatingRingMenu()
        {
            _cadShowOnPlanService = CwPlatform.ResolveNotNull<ICadShowOnPlanService>();
            _acadDBSetter = CwPlatform.ResolveNotNull<IAcadDBSetter>();
        }

        List<PropertyGridButtonCommandItem> IPropertyGridMenuProvider.GetToolStripItems(List<object> objs)
        {
            // A multiple selection gets no button. With zero or one object the button is built,
            // and ShowOnPlan later ignores a missing or non-ring object.
            if (objs.Count > 1) return new List<PropertyGridButtonCommandItem>();

            var result = new List<PropertyGridButtonCommandItem>();

            PropertyGridButtonCommandItem showOnPlanButton =
                new PropertyGridButtonCommandItem
                {
                    AutomationId = "_showRingOnPlane",
                    Image = Prisarix.Acad.Images.SHOW_LIST,
                    Text = HtNetsLocalizationDictionary.ПоказатьКольцоНаПлане.GetLocalizedString(),
                    ToolTip = HtNetsLocalizationDictionary.ПоказатьКольцоНаПлане.GetLocalizedString(),
                };
            showOnPlanButton.Click += ShowOnPlanButtonClick;
            result.Add(showOnPlanButton);

            return result;
        }

        private void ShowOnPlanButtonClick(object sender, PropertyGridButtonEventArg e)
        {
            // The click does nothing unless the grid is a PropertyGridView hosted in a
            // StructureComposeForm.
            if (!(e.PropertyGrid is PropertyGridView parent)) return;
            if (!(parent.ParentForm is StructureComposeForm form)) return;

            form.ShowAgain = false;
            // The action is assigned before Close so that it is in place when the form closes, and
            // it uses only the first selected object.
            form.OnAfterCloseAction = f =>
            {
                ShowOnPlan(e.Objects.FirstOrDefault());
            };

            form.Close();
        }

        private void ShowOnPlan(object obj)
        {
            var heatRing = obj as HeatingCirculatingRingDwg;

            if (heatRing == null)
                return;

            // пока отображение кольца работает только для кольца связанного с текущим паспортом
            if (_acadDBSetter.GetCurrentPaperId() != heatRing.AcId.paperId)
                return;

            // Only the AutoCAD ids of the stored references are passed on for highlighting.
            var mainObjectsList = heatRing.RingObjectsIds.Select(slave => slave.AcId).ToList();
            _cadShowOnPlanService.ShowObjects(mainObjectsList, new ShowObjectSettings
            {
                Color = CwColors.BlueViolet,
                Zoom = false,
            });
        }
    }
}
