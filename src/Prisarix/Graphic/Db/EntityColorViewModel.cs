/*
 * Holds one colour group of a graphic: a colour, a by-layer flag and the shell entities drawn in
 * that colour. Changing Color or IsByLayer rebuilds every entity with the new colour, replaces
 * Entities, and then raises ColorChanged so a listener can gather the rebuilt entities. Title
 * gives the group a one-based, localized caption.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using JetBrains.Annotations;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Graphic.Db
{
    public sealed class EntityColorViewModel : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Always fully opaque: the constructor sets alpha to 255 and ignores any alpha in the
        /// incoming colour.
        /// </summary>
        private Color _color;

        private bool _isByLayer;

        private readonly int _id;

        #endregion

        /// <summary>
        /// The entities list is stored as given, not copied; the first ChangeColor replaces it with
        /// a new list.
        /// </summary>
        public EntityColorViewModel(int id, bool isByLayer, CwColor color, List<IShellEntity> entities)
        {
            _id = id;
            Entities = entities;
            _isByLayer = isByLayer;
            _color = new Color
            {
                A = 255,
                R = color.R,
                G = color.G,
                B = color.B
            };
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler ColorChanged;

        /// <summary>
        /// Each entity becomes a new ShellEntity with the same mesh and an EntityColor built from
        /// this group's R, G and B, the entity's own alpha and the current IsByLayer. Entities is
        /// replaced before ColorChanged fires, so handlers already see the new list. It runs on
        /// every Color or IsByLayer assignment, even when the value is unchanged.
        /// </summary>
        private void ChangeColor()
        {
            var newEntities =
                Entities
                .Select(entity => new { entity,  color= new EntityColor(Color.R, Color.G, Color.B, entity.Color.Color.A){IsByLayer = IsByLayer} })
                .Select(a => new ShellEntity(a.entity.Mesh, a.color));
            Entities = new List<IShellEntity>(newEntities);
            ColorChanged?.Invoke(this, EventArgs.Empty);
        }

        public Color Color
        {
            get => _color;
            set
            {
                _color = value;
                OnPropertyChanged();
                ChangeColor();
            }
        }

        public bool IsByLayer
        {
            get => _isByLayer;
            set
            {
                _isByLayer = value;
                OnPropertyChanged();
                ChangeColor();
            }
        }

        public List<IShellEntity> Entities
        {
            get => _entities;
            private set
            {
                _entities = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Numbering is one-based: id 0 fills the localized format as 1.
        /// </summary>
        public string Title => String.Format(PrisarixGraphicLocalizationDictionary.DbGraphic_Color_String.GetLocalizedString(), _id + 1);

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Private fields

        private List<IShellEntity> _entities;
        #endregion
    }
}
