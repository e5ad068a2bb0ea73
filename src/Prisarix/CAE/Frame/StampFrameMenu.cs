/*
 * Adds a "change frame" button to the property grid toolbar for stamp frames. The button appears
 * only when exactly one object is selected. Clicking it takes the first block object from the
 * event, asks the frame service to change its frame, and then reloads the property grid. The
 * reload uses frame-specific value converters on each property.
 */
namespace Prisarix.CAE.Frame
{
    using System.Collections.Generic;
    using Acad.Frame;
    using Acad.Objects;
    using Module;
    using Platform.Localization;
    using Reflection;
    using Studio.Forms;
    using Utils;
    using Localization = Acad.Localization;

    public sealed class StampFrameMenu : IPropertyGridMenuProvider
    {
        private readonly IFrameService _frameService;

        public StampFrameMenu(IFrameService frameService)
        {
            Guard.ThrowIf.Argument.IsNull(frameService, nameof(frameService));
            _frameService = frameService;
        }

        public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
        {
            Guard.ThrowIf.Argument.IsNull(objs, nameof(objs));

            var result = new List<PropertyGridButtonCommandItem>();

            // With zero or several selected objects the toolbar gets no button.
            if (objs.Count != 1)
            {
                return result;
            }

            var propertyChangeFrame = new PropertyGridButtonCommandItem("_changeFrameButton",
                Localization.CadToolwareLocalizationDictionary.СменаРамки.GetLocalizedString(),
                Images.таблица16);
            // Each call creates a new button and wires ChangeFrame to it, so the handler is bound
            // per toolbar build.
            propertyChangeFrame.Click += ChangeFrame;
            result.Add(propertyChangeFrame);

            return result;
        }

        private void ChangeFrame(object sender, PropertyGridButtonEventArg eventargs)
        {
            Guard.ThrowIf.Argument.IsNull(eventargs, nameof(eventargs));

            // If the click arguments carry no block object, nothing changes.
            var blockObject = eventargs.GetFirst<AcadBlockObject>();
            if (blockObject == null)
            {
                return;
            }

            _frameService.ChangeFrame(blockObject);

            var propertyGrid = eventargs.PropertyGrid;
            // The frame has already been changed when this guard runs, so a missing property grid
            // throws after the change took effect.
            Guard.ThrowIf.Variable.IsNull(propertyGrid, nameof(propertyGrid));
            SetDataToPropertyGrid(blockObject, propertyGrid);
        }

        /// <summary>
        /// Wraps the block object and gives every item property a FramePropertyValuesProvider keyed
        /// by that property's block record name. It then selects the wrapper, so the grid shows the
        /// refreshed values and value lists.
        /// </summary>
        private static void SetDataToPropertyGrid(AcadBlockObject blockObject, IPropertyGridControl propertyGrid)
        {
            var objectPropertes = new BlockObjectItemObject(blockObject);
            foreach (var prop in objectPropertes.ItemPropertes)
            {
                prop.TypeConverter = new FramePropertyValuesProvider(prop.BlockObject.RecordName);
            }
            propertyGrid.SelectObject(objectPropertes);
        }
    }
}
