/*
 * A dock bar that hosts the property grid and shows an object's properties in it. Construction
 * uses a static attribute, built on first use, that names the bar Properties and sets its control
 * type, caption, image and index; the icon is loaded afterwards. Select may be called from any
 * thread and is moved onto the grid's dispatcher before the grid is touched.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.UI.Bars.Dock;
using Prisarix.Studio.Forms;
using static Prisarix.Studio.Images;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.UI;
using Prisarix.Studio.Utils;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Studio.Core.UI
{
    sealed class Upp: DockBarAdapter, IUpp
    {
        static BarAttribute _uppAttribute;

        /// <summary>
        /// Returns without effect when the hosted control is not a PropertyGridView.
        /// </summary>
        public void Select(object obj)
        {
            if(!(PropertyGrid is PropertyGridView view))
                return;
            Dispatcher dispatcher = view.Dispatcher;
            Guard.ThrowIf.Variable.IsNull(dispatcher, "dispatcher");
            // Off the UI thread the call is marshalled with the synchronous Invoke, so the
            // selection is finished when Select returns.
            if(!dispatcher.CheckAccess())
            {
                dispatcher.Invoke(new SelectDelegate(Select_), obj);
                return;
            }
            Select_(obj);
        }

        /// <summary>
        /// Grid errors are traced, not thrown, so a failed selection does not reach the caller.
        /// </summary>
        void Select_(object obj)
        {
            try
            {
                (Control as PropertyGridView)?.Select(obj);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public void Refresh()
        {
        }

        public IPropertyGridControl PropertyGrid => Control as PropertyGridView;

        public Upp()
            : base(UppAttribute)
        {
            SetupIcon(this, Attribute);
        }

        /// <summary>
        /// Image failures are logged, not thrown, so construction still completes without the icon.
        /// </summary>
        void SetupIcon(ICommandControl control, ControlAttribute attr)
        {
            try
            {
                object image = attr.Image;
                if (image != null)
                    control.Icon = ImageCache.GetImage(image);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        static internal BarAttribute UppAttribute
        {
            get
            {
                if (_uppAttribute == null)
                    _uppAttribute = new BarAttribute("Properties")
                    {
                        ControlType = typeof(PropertyGridView),
                        Caption = Prisarix.PlatformLocalizationDictionary.PropertyGrid,
                        Image = Prisarix.Platform.Images.Properties,
                        Assembly = typeof(Prisarix.Studio.Core.Studio).Assembly,
                        Index = 920
                    };
                return _uppAttribute;
            }
        }

        delegate void SelectDelegate(object obj);
    }
}
