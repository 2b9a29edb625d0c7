// Stand-in for the Soomla store (not its code). The catalogue is the real one, from the
// IStoreAssets it is given; billing has no market here and answers unpaid, so BuyItem buys
// nothing. Only a test's own call to RecordPurchase can give an item a balance.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public string productId;
        public double price;
        public PurchaseWithMarket(string productId, double price) { this.productId = productId; this.price = price; }
    }

    public class VirtualItem
    {
        public string Name, Description, ItemId;
        protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
    }

    public class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { PurchaseType = purchaseType; }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>
    /// These three are empty here and unrelated to VirtualItem, unlike Soomla's classes of these
    /// names, which carry names and item ids.
    /// </summary>
    public class VirtualCurrency { }
    public class VirtualCurrencyPack { }
    public class VirtualCategory { }

    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public class VirtualItemNotFoundException : Exception
    {
        public VirtualItemNotFoundException(string itemId) : base("no item " + itemId) { }
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
    }

    public static class StoreInfo
    {
        public static List<VirtualGood> Goods = new List<VirtualGood>();
        internal static PurchasableVirtualItem Find(string itemId)
        {
            return Goods.FirstOrDefault(g => g.ItemId == itemId) ?? throw new VirtualItemNotFoundException(itemId);
        }
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets assets)
        {
            // Only the goods are kept; the currencies, packs and categories the assets return are
            // never read, whereas Soomla's store loads all of them.
            StoreInfo.Goods = assets.GetGoods().ToList();
            StoreEvents.OnSoomlaStoreInitialized();
        }
    }

    public static class StoreInventory
    {
        static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = StoreInfo.Find(itemId);
            UnityEngine.Debug.Log("[store] " + item.ItemId + ": billing answers unpaid");
        }

        public static int GetItemBalance(string itemId) { return balances.TryGetValue(itemId, out int b) ? b : 0; }

        /// <summary>For tests only: records a paid purchase of the item and reports it as the market would.</summary>
        public static void RecordPurchase(string itemId)
        {
            PurchasableVirtualItem item = StoreInfo.Find(itemId);
            balances[itemId] = GetItemBalance(itemId) + 1;
            StoreEvents.OnItemPurchased(item, "");
        }
    }
}
