/*
 * Connects the Soomla store to GameManager's character unlocks. Start subscribes both handlers
 * before SoomlaStore.Initialize, then marks as bought each character whose Utils.GetInt value for
 * its ID is positive. The init handler caches the goods list that purchase searches, and
 * onItemPurchase unlocks the bought character and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;
using Soomla.Store.Example;
using Unity.Lang;
using System;

namespace Soomla.Store.Example
{
    public class IAPManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the most recently awoken instance.
        /// </summary>
        public static IAPManager instance = null;

        public static List<VirtualGood> VirtualGoods = null;

        void Awake()
        {
            instance = this;
        }
        void Start()
        {
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;

            StoreEvents.OnItemPurchased += onItemPurchase;
            SoomlaStore.Initialize(new SmashyAssets());

            // Both loops over GameManager.smashies start at 1, skipping entry 0.
            for (int i = 1; i < GameManager.smashies.Length; i++)
            {
                if (Utils.GetInt(GameManager.smashies[i]) > 0)
                {
                    GameManager.unlockedsmashies[i] = true;
                    GameManager.boughtsmashies[i] = true;
                    GameManager.Save();
                }
            }
        }

        public void onSoomlaStoreInitialized()
        {
            VirtualGoods = StoreInfo.Goods;
        }

        public void purchase(int smashyID)
        {
            string id = string.Empty;

            foreach (VirtualGood vg in VirtualGoods)
            {
                // Entries of GameManager.smashies are compared with item IDs, not market product
                // IDs.
                if (vg.ItemId.Equals(GameManager.smashies[smashyID]))
                {
                    id = vg.ItemId;
                    break;
                }

            }
            // Exceptions from BuyItem are caught and logged, not rethrown.
            try
            {
                StoreInventory.BuyItem(id);
            } catch (Exception)
            {
                print("fuck");
                Debug.Log("Fuck");
            }


        }

        public void onItemPurchase(PurchasableVirtualItem item, string s)
        {

            // Acts only on a positive balance; setting i to 1000 ends the loop after the first
            // match, which GUIManager.newSmashy records.
            if (StoreInventory.GetItemBalance(item.ItemId) > 0)
            {
                for (int i = 1; i < GameManager.smashies.Length; i++)
                {
                    if (GameManager.smashies[i].Equals(item.ItemId))
                    {
                        GameManager.unlockedsmashies[i] = true;
                        GUIManager.newSmashy = i;
                        GameManager.boughtsmashies[i] = true;
                        GameManager.Save();

                        i = 1000;
                    }
                }
                // Settings is notified whether or not an entry matched.
                if (Settings.instance != null)
                {
                    Settings.instance.restoredTransaction();
                }
            }
            GameManager.Save();
        }


        void reChoose()
        {

        }
    }

}
