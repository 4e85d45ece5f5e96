// Stand-in for the store (billing) library - not the real library. It answers unpaid: no purchase ever completes.
// Only tests call TestStore.MarkBought; no setting, environment variable, start option or key reaches it.
using System;
using System.Collections.Generic;

namespace com.soomla.unity
{
    public interface IStoreAssets
    {
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        NonConsumableItem[] GetNonConsumableItems();
    }

    public abstract class PurchaseType { }

    public class MarketItem
    {
        public enum Consumable { NONCONSUMABLE }
        public string ProductId;
        public Consumable consumable;
        public double Price;
        public MarketItem(string productId, Consumable consumable, double price) { ProductId = productId; this.consumable = consumable; Price = price; }
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem;
        public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }
    }

    public abstract class VirtualItem
    {
        public string Name;
        public string Description;
        public string ItemId;
        protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { PurchaseType = purchaseType; }
    }

    public class NonConsumableItem : PurchasableVirtualItem
    {
        public NonConsumableItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCurrency { }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public VirtualCurrencyPack(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCategory { }

    public static class Events
    {
        public static Action<PurchasableVirtualItem> OnMarketPurchase;
    }

    public static class StoreController
    {
        internal static IStoreAssets Assets;
        /// <summary>Keeps the game's assets; grants nothing.</summary>
        public static void Initialize(IStoreAssets storeAssets) { Assets = storeAssets; }
        public static void StoreOpening() { }
        public static void StoreClosing() { }
        /// <summary>Raises OnMarketPurchase only for items already marked bought (by a test).</summary>
        public static void RestoreTransactions()
        {
            foreach (string id in StoreInventory.bought)
            {
                PurchasableVirtualItem item = StoreInventory.Find(id);
                if (item != null) Events.OnMarketPurchase?.Invoke(item);
            }
        }
    }

    public static class StoreInventory
    {
        internal static readonly List<string> bought = new List<string>();
        /// <summary>Every purchase the game asked for, in order. None of them ever completes.</summary>
        public static readonly List<string> Requested = new List<string>();

        public static bool NonConsumableItemExists(string nonConsItemId) => bought.Contains(nonConsItemId);
        public static void BuyItem(string itemId) { Requested.Add(itemId); }

        internal static PurchasableVirtualItem Find(string id)
        {
            if (StoreController.Assets == null) return null;
            foreach (NonConsumableItem i in StoreController.Assets.GetNonConsumableItems() ?? new NonConsumableItem[0]) if (i.ItemId == id) return i;
            foreach (VirtualGood i in StoreController.Assets.GetGoods() ?? new VirtualGood[0]) if (i.ItemId == id) return i;
            foreach (VirtualCurrencyPack i in StoreController.Assets.GetCurrencyPacks() ?? new VirtualCurrencyPack[0]) if (i.ItemId == id) return i;
            return null;
        }
    }

    /// <summary>
    /// Test-only: marks an item bought, as a finished market purchase would, and raises
    /// Events.OnMarketPurchase with the game's item (from the assets given to Initialize) if anyone listens.
    /// Only tests call it; no setting, environment variable, start option or key reaches it.
    /// </summary>
    public static class TestStore
    {
        public static void MarkBought(string itemId)
        {
            if (!StoreInventory.bought.Contains(itemId)) StoreInventory.bought.Add(itemId);
            PurchasableVirtualItem item = StoreInventory.Find(itemId);
            if (item != null) Events.OnMarketPurchase?.Invoke(item);
        }
    }
}
