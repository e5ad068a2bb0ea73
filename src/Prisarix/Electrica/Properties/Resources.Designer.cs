namespace Prisarix.Electrica.Properties
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("Prisarix.Electrica.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static System.Drawing.Bitmap Add => (System.Drawing.Bitmap)ResourceManager.GetObject("Add", resourceCulture);

        internal static System.Drawing.Bitmap AddRU => (System.Drawing.Bitmap)ResourceManager.GetObject("AddRU", resourceCulture);

        internal static System.Drawing.Bitmap Calculator => (System.Drawing.Bitmap)ResourceManager.GetObject("Calculator", resourceCulture);

        internal static System.Drawing.Bitmap Check => (System.Drawing.Bitmap)ResourceManager.GetObject("Check", resourceCulture);

        internal static System.Drawing.Bitmap ConfigureImport => (System.Drawing.Bitmap)ResourceManager.GetObject("ConfigureImport", resourceCulture);

        internal static System.Drawing.Bitmap CopyGroomingInside => (System.Drawing.Bitmap)ResourceManager.GetObject("CopyGroomingInside", resourceCulture);

        internal static System.Drawing.Bitmap CopyGroomingOuside => (System.Drawing.Bitmap)ResourceManager.GetObject("CopyGroomingOuside", resourceCulture);

        internal static System.Drawing.Bitmap CopyReciever => (System.Drawing.Bitmap)ResourceManager.GetObject("CopyReciever", resourceCulture);

        internal static System.Drawing.Bitmap database => (System.Drawing.Bitmap)ResourceManager.GetObject("database", resourceCulture);

        internal static System.Drawing.Bitmap database_refresh => (System.Drawing.Bitmap)ResourceManager.GetObject("database_refresh", resourceCulture);

        internal static System.Drawing.Bitmap DbBarrel => (System.Drawing.Bitmap)ResourceManager.GetObject("DbBarrel", resourceCulture);

        internal static System.Drawing.Bitmap DbBarrels => (System.Drawing.Bitmap)ResourceManager.GetObject("DbBarrels", resourceCulture);

        internal static System.Drawing.Bitmap Delete => (System.Drawing.Bitmap)ResourceManager.GetObject("Delete", resourceCulture);

        internal static System.Drawing.Bitmap DeleteReciever => (System.Drawing.Bitmap)ResourceManager.GetObject("DeleteReciever", resourceCulture);

        internal static System.Drawing.Bitmap DeleteRU => (System.Drawing.Bitmap)ResourceManager.GetObject("DeleteRU", resourceCulture);

        internal static System.Drawing.Bitmap Down => (System.Drawing.Bitmap)ResourceManager.GetObject("Down", resourceCulture);

        internal static System.Drawing.Bitmap edit => (System.Drawing.Bitmap)ResourceManager.GetObject("edit", resourceCulture);

        internal static System.Drawing.Bitmap Erase => (System.Drawing.Bitmap)ResourceManager.GetObject("Erase", resourceCulture);

        internal static System.Drawing.Bitmap export => (System.Drawing.Bitmap)ResourceManager.GetObject("export", resourceCulture);

        internal static System.Drawing.Bitmap Folder => (System.Drawing.Bitmap)ResourceManager.GetObject("Folder", resourceCulture);

        internal static System.Drawing.Bitmap Import => (System.Drawing.Bitmap)ResourceManager.GetObject("Import", resourceCulture);

        internal static System.Drawing.Bitmap list => (System.Drawing.Bitmap)ResourceManager.GetObject("list", resourceCulture);

        internal static System.Drawing.Bitmap Move => (System.Drawing.Bitmap)ResourceManager.GetObject("Move", resourceCulture);

        internal static System.Drawing.Bitmap NewDocumentHS => (System.Drawing.Bitmap)ResourceManager.GetObject("NewDocumentHS", resourceCulture);

        internal static System.Drawing.Bitmap NewFolder => (System.Drawing.Bitmap)ResourceManager.GetObject("NewFolder", resourceCulture);

        internal static System.Drawing.Bitmap openHS => (System.Drawing.Bitmap)ResourceManager.GetObject("openHS", resourceCulture);

        internal static System.Drawing.Bitmap RoomRecord => (System.Drawing.Bitmap)ResourceManager.GetObject("RoomRecord", resourceCulture);

        internal static System.Drawing.Bitmap RoomRecordMaster => (System.Drawing.Bitmap)ResourceManager.GetObject("RoomRecordMaster", resourceCulture);

        internal static System.Drawing.Bitmap RtmCalc => (System.Drawing.Bitmap)ResourceManager.GetObject("RtmCalc", resourceCulture);

        internal static System.Drawing.Bitmap save => (System.Drawing.Bitmap)ResourceManager.GetObject("save", resourceCulture);

        internal static System.Drawing.Bitmap Up => (System.Drawing.Bitmap)ResourceManager.GetObject("Up", resourceCulture);
    }
}
