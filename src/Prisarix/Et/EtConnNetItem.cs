/*
 * Represents one node in a tree that reports property changes. Each node wraps a node object and
 * an optional property object, keeps its child items, and chooses which labeled object supplies
 * its marking. UpdateTextRecursively raises a TreeText change on this item and then on every
 * descendant, so bound views refresh the whole subtree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Common.Nets;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Et
{
    public class EtConnNetItem : INotifyPropertyChanged, IEtConnNetItem
    {
        public object Parent { get; set; }

        public void UpdateTextRecursively()
        {
            OnPropertyChanged("TreeText");
            // Null entries in Children are skipped rather than dereferenced.
            Children.ForEach(child => child?.UpdateTextRecursively());
        }

        public INode ItemObject { get; set; }

        public object PropertyObject { get; set; }

        public Enum ItemImage{ get; set; }

        private string _text = string.Empty;
        public virtual string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Reading this throws when MarkingObject is null, which happens when neither ItemObject
        /// nor PropertyObject is a CAE.ILabeledObject.
        /// </summary>
        public string PositionMarking => MarkingObject.Marking;

        public List<EtConnNetItem> Children { get; set; } = new List<EtConnNetItem>();

        public CwColor ItemColor { get; set; } = CwSystemColors.WindowTextColor;

        public CAE.ILabeledObject MarkingObject
        {
            get
            {
                // ItemObject is used when it is labeled, unless a subclass overrides UseOwnMarking
                // to return true; otherwise PropertyObject is used, or null if it is not labeled.
                if (ItemObject is CAE.ILabeledObject && !UseOwnMarking) return (CAE.ILabeledObject)ItemObject;
                return PropertyObject as CAE.ILabeledObject;
            }
        }

        public virtual bool UseOwnMarking => false;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
