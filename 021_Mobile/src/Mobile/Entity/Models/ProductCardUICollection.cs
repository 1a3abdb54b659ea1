/*
 * An observable list of product cards that listens to each card's property changes and raises
 * ItemChanged when a card reports a Quantity change. The constructor, Add and AddRange subscribe
 * to cards, while Remove and Clear unsubscribe, so cards that enter and leave through these
 * members relay changes only while they are listed. ProductStoreCardItemChangedArgs carries the
 * changed card.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TalvoDex.Mobile.Entity
{
    public class ProductStoreCardItemChangedArgs : EventArgs
    {
        public ProductStoreCardDTO? Item { get; set; }
    }

    public class ProductCardUICollection : ObservableList<ProductStoreCardDTO>
    {
        public event EventHandler<ProductStoreCardItemChangedArgs> ItemChanged;

        public ProductCardUICollection() { }

        public ProductCardUICollection(IEnumerable<ProductStoreCardDTO> collection)
            : base(collection)
        {
            foreach (var item in collection)
            {
                SubscribeToItem(item);
            }
        }

        /// <summary>
        /// Calls made through a base-typed reference reach the base Add and skip the subscription;
        /// the same holds for the hiding Remove, Clear and AddRange.
        /// </summary>
        public void Add(ProductStoreCardDTO item)
        {
            base.Add(item);
            SubscribeToItem(item);
        }

        public new bool Remove(ProductStoreCardDTO item)
        {
            // Unsubscribing before removal stops a removed card from still raising ItemChanged.
            UnsubscribeFromItem(item);
            return base.Remove(item);
        }

        public new void Clear()
        {
            // Detaches every handler first; base.Clear alone would leave the removed cards wired
            // to this collection.
            foreach (var item in this)
            {
                UnsubscribeFromItem(item);
            }
            base.Clear();
        }

        public new void AddRange(IEnumerable<ProductStoreCardDTO> collection)
        {
            // Subscribes before adding, so the sequence is enumerated twice and must yield the
            // same items both times.
            foreach (var item in collection)
            {
                SubscribeToItem(item);
            }
            base.AddRange(collection);
        }

        private void SubscribeToItem(ProductStoreCardDTO? item)
        {
            // Null entries are accepted and are not subscribed.
            if (item != null)
            {
                item.PropertyChanged += Item_PropertyChanged;
            }
        }

        private void UnsubscribeFromItem(ProductStoreCardDTO? item)
        {
            if (item != null)
            {
                item.PropertyChanged -= Item_PropertyChanged;
            }
        }

        private void Item_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only Quantity changes are relayed; other property changes are ignored.
            if (e.PropertyName.Equals("Quantity"))
            {
                if (sender is ProductStoreCardDTO item)
                {
                    ItemChanged?.Invoke(this, new ProductStoreCardItemChangedArgs { Item = item });
                }
            }
        }
    }
}
