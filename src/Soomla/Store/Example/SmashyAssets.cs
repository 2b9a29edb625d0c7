/*
 * Describes the store economy passed to SoomlaStore.Initialize: twelve lifetime goods, each sold
 * through a market product ID at a fixed price, with no currencies, currency packs or categories.
 * Each good carries two identifiers: its item ID, the first constructor argument, which IAPManager
 * compares with GameManager.smashies, and a market product ID from the constants. PRODUCT_IDS and
 * GetGoods list the characters in the same order, and product maps an index to its market ID.
 */
namespace Soomla.Store.Example
{
    /// <summary>
    /// This class defines our game's economy, which contains virtual goods, virtual currencies,
    /// and virtual currency packs.
    /// </summary>
    public class SmashyAssets : IStoreAssets
    {
        /** Static Final Members **/

        public const string BOMBY_SMASHY_PRODUCT_ID = "smashy_bomby";
        /// <summary>
        /// Market product IDs; these, not the item IDs below, go to PurchaseWithMarket.
        /// </summary>
        public const string PUFFY_SMASHY_PRODUCT_ID = "smashy_puffy";
        public const string SHOTTY_SMASHY_PRODUCT_ID = "smashy_shotty";
        public const string ZIPZAPPY_SMASHY_PRODUCT_ID = "smashy_zipzappy";
        public const string CACTY_SMASHY_PRODUCT_ID = "smashy_cacty";
        public const string SPIDEY_SMASHY_PRODUCT_ID = "smashy_spidey1";
        public const string STEVE_SMASHY_PRODUCT_ID = "smashy_steve";
        public const string BUNNY_SMASHY_PRODUCT_ID = "smashy_bunny";
        public const string GREEDY_SMASHY_PRODUCT_ID = "smashy_greedy";
        public const string SPOOKY_SMASHY_PRODUCT_ID = "smashy_spooky";
        public const string BULLY_SMASHY_PRODUCT_ID = "smashy_bully1";
        public const string DUNKY_SMASHY_PRODUCT_ID = "smashy_dunkey";

        /// <summary>
        /// Index 0 is not a product, so indexes 1 to 12 match the 1-based loops in IAPManager; any
        /// index outside 0 to 12 makes product throw IndexOutOfRangeException.
        /// </summary>
        private static string[] PRODUCT_IDS = new string[13]
        {
            "",
            BOMBY_SMASHY_PRODUCT_ID,
            PUFFY_SMASHY_PRODUCT_ID,
            SHOTTY_SMASHY_PRODUCT_ID,
            ZIPZAPPY_SMASHY_PRODUCT_ID,
            CACTY_SMASHY_PRODUCT_ID,
            SPIDEY_SMASHY_PRODUCT_ID,
            STEVE_SMASHY_PRODUCT_ID,
            BUNNY_SMASHY_PRODUCT_ID,
            GREEDY_SMASHY_PRODUCT_ID,
            SPOOKY_SMASHY_PRODUCT_ID,
            BULLY_SMASHY_PRODUCT_ID,
            DUNKY_SMASHY_PRODUCT_ID
        };

        /** Virtual Goods **/


        public static VirtualGood BOMBY_SMASHY = new LifetimeVG(
            "bomby_smashy", 						// name
            "An exploding smashy", 					// description
            "Bomby", 							// item name
            new PurchaseWithMarket(BOMBY_SMASHY_PRODUCT_ID, 0.99));

        /// <summary>
        /// Same shape as every good here: item ID, description, display name, then a market
        /// purchase with product ID and price.
        /// </summary>
        public static VirtualGood PUFFY_SMASHY = new LifetimeVG(
            "puffy_smashy", 						// name
            "A pufferfish smashy", 					// description
            "Puffy", 							// item name
            new PurchaseWithMarket(PUFFY_SMASHY_PRODUCT_ID, 0.99));

        public static VirtualGood SHOTTY_SMASHY = new LifetimeVG(
            "shotty_smashy", 						// name
            "A shotgun smashy", 					// description
            "Shotty", 							// item name
            new PurchaseWithMarket(SHOTTY_SMASHY_PRODUCT_ID, 0.99));

        public static VirtualGood ZIPZAPPY_SMASHY = new LifetimeVG(
            "zipzappy_smashy", 						// name
            "An electrode smashy", 					// description
            "Zip Zappy", 							// item name
            new PurchaseWithMarket(ZIPZAPPY_SMASHY_PRODUCT_ID, 0.99));

        public static VirtualGood CACTY_SMASHY = new LifetimeVG(
            "cacty_smashy", 						// name
            "A cactus smashy", 					// description
            "Cacty", 							// item name
            new PurchaseWithMarket(CACTY_SMASHY_PRODUCT_ID, 0.99));

        public static VirtualGood SPIDEY_SMASHY = new LifetimeVG(
            "spidey_smashy", 						// name
            "A spider smashy", 					// description
            "Spidey", 							// item name
            new PurchaseWithMarket(SPIDEY_SMASHY_PRODUCT_ID, 0.99));

        public static VirtualGood STEVE_SMASHY = new LifetimeVG(
            "steve_smashy", 						// name
            "A classic arcade smashy", 				// description
            "Steve", 							// item name
            new PurchaseWithMarket(STEVE_SMASHY_PRODUCT_ID, 0.99));

        public static VirtualGood BUNNY_SMASHY = new LifetimeVG(
            "bunny_smashy", 						// name
            "A bunny smashy", 				// description
            "Bunny", 							// item name
            new PurchaseWithMarket(BUNNY_SMASHY_PRODUCT_ID, 0.99));

        /// <summary>
        /// The only good priced at 2.99; every other one costs 0.99.
        /// </summary>
        public static VirtualGood GREEDY_SMASHY = new LifetimeVG(
            "greedy_smashy", 						// name
            "A piggybank smashy", 					// description
            "Greedy", 							// item name
            new PurchaseWithMarket(GREEDY_SMASHY_PRODUCT_ID, 2.99));

        public static VirtualGood SPOOKY_SMASHY = new LifetimeVG(
            "spooky_smashy", 						// name
            "A ghost smashy", 				// description
            "Spooky", 							// item name
            new PurchaseWithMarket(SPOOKY_SMASHY_PRODUCT_ID, 0.99));

        public static VirtualGood BULLY_SMASHY = new LifetimeVG(
            "bully_smashy", 						// name
            "A charging bull smashy", 					// description
            "Bully", 							// item name
            new PurchaseWithMarket(BULLY_SMASHY_PRODUCT_ID, 0.99));

        /// <summary>
        /// Item ID is "dunkey_smashy" as spelled, so GameManager.smashies must hold that exact
        /// string for lookups to match.
        /// </summary>
        public static VirtualGood DUNKY_SMASHY = new LifetimeVG(
            "dunkey_smashy", 						// name
            "Buh", 					// description
            "Dunkey", 							// item name
            new PurchaseWithMarket(DUNKY_SMASHY_PRODUCT_ID, 0.99));


        /** IStoreAssets **/

        /// <summary>
        ///  see parent
        /// </summary>
        public int GetVersion()
        {
            // Constant 0.
            return 0;
        }

        /// <summary>
        ///  see parent
        /// </summary>
        public VirtualCurrency[] GetCurrencies()
        {
            // Empty arrays, not null, for the parts of the economy this game has none of.
            return new VirtualCurrency[] { };
          
        }

        /// <summary>
        ///  see parent
        /// </summary>
        public VirtualGood[] GetGoods()
        {
            // A new array on each call, in the same order as PRODUCT_IDS entries 1 to 12.
            return new VirtualGood[]{BOMBY_SMASHY, PUFFY_SMASHY, SHOTTY_SMASHY, ZIPZAPPY_SMASHY, CACTY_SMASHY, SPIDEY_SMASHY, STEVE_SMASHY, BUNNY_SMASHY, GREEDY_SMASHY, SPOOKY_SMASHY, BULLY_SMASHY,DUNKY_SMASHY};
        }

        /// <summary>
        ///  see parent
        /// </summary>
        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[]{ };
        }

        /// <summary>
        ///  see parent
        /// </summary>
        public VirtualCategory[] GetCategories()
        {
            // None of our virtual items is categorized.
            return new VirtualCategory[] { };
        }

        public static string product(int PRODUCTID)
        {
            // product(1) returns the Bomby market ID, product(12) the Dunky one.
            return PRODUCT_IDS[PRODUCTID];
        }
    }
}
