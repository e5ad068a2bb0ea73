/*
 * Database entry for an image, with a name, a description and a category. It is shown in the
 * property grid through its DataFieldPrimitive attributes and imported from Excel through
 * ImageImportStrategy. The image itself is loaded lazily through a static
 * DbImageSourceLazyLoadProperty. Its size in kilobytes is computed on first read and cached in
 * _imageSize until the image is replaced. Category changes pass a cancellable CategoryChanging
 * event before CategoryChanged and PropertyChanged fire, and DbImagesInit fills entries that a
 * user creates.
 */
namespace Prisarix.Data
{
    using System;
    using System.ComponentModel;
    using Prisarix.Data.Editor;
    using Prisarix.Data.ExcelImpoter;
    using Prisarix.Data.ExcelImpoter.ImportStrategies;
    using Prisarix.Data.Localization;
    using Prisarix.Data.SpecExtraEquipmentEditor;
    using Prisarix.Extensions;
    using Prisarix.Kit.ImageContainer;
    using Prisarix.Platform.Localization;
    using Prisarix.Reflection;
    using Prisarix.Studio.Tree;
    using Prisarix.Studio.WPF.PropertyGrid;
    using Prisarix.Wpf.PropertyGrid.Editors;

    [CustomExcelImportStrategy(typeof(ImageImportStrategy))]
    [TypeEditor(typeof(DbImageEditor))]
    [DataType(Text = DataBaseLocalizationDictionary.Изображения, Initializator = typeof(DbImagesInit))]
    public sealed class DbImages : ICategoryProvider, INotifyPropertyChanged, IDbIdProvider, INotSpecExtraEquipment
    {
        /// <summary>
        /// Cached size in kilobytes, where 0 means not yet computed. The Image setter resets it, so
        /// the next ImageSize read measures the new image.
        /// </summary>
        private double _imageSize;

        private string _category;

        /// <summary>
        /// Shared by all instances; each object's own value is reached by passing the instance to
        /// GetValue and SetValue.
        /// </summary>
        public static DbImageSourceLazyLoadProperty LazyLoadImage { get; } =
            new DbImageSourceLazyLoadProperty(nameof(Image), null);

        [PropertyOrder(2)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Изображение,
            Category = PlatformLocalizationDictionary.Изображение, MainImage = true, LazyLoad = true,
            IsEditableInGroup = false, EditorType = typeof(DbFileImageEditor))]
        public IImageSource Image
        {
            get => LazyLoadImage.GetValue(this);
            set
            {
                LazyLoadImage.SetValue(this, value);
                _imageSize = 0d;
            }
        }

        [PropertyOrder(3)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Размер, Category = PlatformLocalizationDictionary.Общие,
            ReadOnly = true, IsEditableInGroup = false)]
        public string ImageSize
        {
            get
            {
                // Recomputed only while the cache is within 1e-05 of zero and an image exists, so
                // an image whose size is 0 is measured again on every read. Example: a cached
                // 153.456 is rounded to 153.46 and placed into the localized format.
                if (_imageSize.EqualsWithEpsilon(0d, 1e-05) && Image != null)
                {
                    _imageSize = LazyLoadImage.GetSize(this);
                }

                return string.Format(DataBaseLocalizationDictionary._0_кб.GetLocalizedString(),
                    DoubleParser.ToString(Math.Round(_imageSize, 2), (string)null));
            }
        }

        [PropertyOrder(1)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование, Main = true,
            Category = PlatformLocalizationDictionary.Общие)]
        public string Text { get; set; }

        [PropertyOrder(2)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Category = PlatformLocalizationDictionary.Общие,
            EditorType = typeof(MultilineEditor))]
        public string Description { get; set; }

        [PropertyOrder(3)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.Общие,
            TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string Category
        {
            get => _category;
            set
            {
                // A CategoryChanging handler can set Cancel to veto the change. The old value then
                // stays, and no change events fire.
                if (InvokeCategoryChanging())
                {
                    _category = value;
                    InvokeCategoryChanged();
                }
            }
        }

        public event CancelEventHandler CategoryChanging;

        public bool InvokeCategoryChanging()
        {
            var args = new CancelEventArgs();
            CategoryChanging?.Invoke(this, args);
            // Returns true unless some handler cancelled, including when there are no handlers.
            return !args.Cancel;
        }

        public event EventHandler CategoryChanged;

        public void InvokeCategoryChanged()
        {
            CategoryChanged?.Invoke(this, EventArgs.Empty);
            InvokePropertyChanged(nameof(Category));
        }

        public int DbId { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(string propName)
        {
            var args = new PropertyChangedEventArgs(propName);
            PropertyChanged?.Invoke(this, args);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Returns null while Text has not been set.
            return Text;
        }
    }
}
