/*
 * An observable list of related product cards that subscribes to each card's property changes and
 * raises ItemChanged when a card reports a Quantity change. The constructor, Add and AddRange
 * subscribe to cards, while Remove and Clear unsubscribe first, so cards handled through these
 * members relay changes only while they are in the list. RelatedProductStoreCardItemChangedArgs
 * carries the changed card.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TalvoDex.Mobile.Entity
{
    public class RelatedProductStoreCardItemChangedArgs : EventArgs
    {
        public RelatedProductStoreCardUI? Item { get; set; }
    }

    public class RelatedProductStoreCardCollectionUI : ObservableList<RelatedProductStoreCardUI>
    {
        public event EventHandler<RelatedProductStoreCardItemChangedArgs> ItemChanged;

        public RelatedProductStoreCardCollectionUI() { }

        public RelatedProductStoreCardCollectionUI(IEnumerable<RelatedProductStoreCardUI> collection)
            : base(collection)
        {
            foreach (var item in collection)
            {
                SubscribeToItem(item);
            }
        }

        /// <summary>
        /// Not declared new, yet it hides the base Add; a call through a base-typed reference skips
        /// the subscription, and the same holds for Remove, Clear and AddRange.
        /// </summary>
        public void Add(RelatedProductStoreCardUI item)
        {
            base.Add(item);
            SubscribeToItem(item);
        }

        public new bool Remove(RelatedProductStoreCardUI item)
        {
            // Unsubscribing first stops a removed card from still raising ItemChanged.
            UnsubscribeFromItem(item);
            return base.Remove(item);
        }

        public new void Clear()
        {
            // Detaches every handler before clearing, because base.Clear alone would leave removed
            // cards wired to this list.
            foreach (var item in this)
            {
                UnsubscribeFromItem(item);
            }
            base.Clear();
        }

        public new void AddRange(IEnumerable<RelatedProductStoreCardUI> collection)
        {
            // Subscribes before adding, so the sequence is read twice and must yield the same
            // cards both times.
            foreach (var item in collection)
            {
                SubscribeToItem(item);
            }
            base.AddRange(collection);
        }

        private void SubscribeToItem(RelatedProductStoreCardUI? item)
        {
            // Null entries are accepted and are not subscribed.
            if (item != null)
            {
                item.PropertyChanged += Item_PropertyChanged;
            }
        }

        private void UnsubscribeFromItem(RelatedProductStoreCardUI? item)
        {
            if (item != null)
            {
                item.PropertyChanged -= Item_PropertyChanged;
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Fires when a card's Quantity changes, which the card's ItemQuantity setter causes
            // and SetItemQuantity does not.
            if (e.PropertyName.Equals("Quantity"))
            {
                var item = (RelatedProductStoreCardUI)sender;
                if (item != null)
                {
                    ItemChanged?.Invoke(this, new RelatedProductStoreCardItemChangedArgs { Item = item });
                }
            }
        }
    }
}
