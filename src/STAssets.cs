/*
 * Defines the catalogue for the com.soomla.unity store: two non-consumable items bought through
 * the platform market, plus empty lists of currencies, goods, currency packs and categories.
 */
using UnityEngine;
using com.soomla.unity;

public class STAssets : IStoreAssets 
{
	public const string ST_COMMUNITY_ITEM_ID 			   = "st_community4";
	
	public const string ST_EXTRASLOTS_ITEM_ID 			   = "st_extraslots4";
	
	
	/// <summary>
	/// The same ID serves as both the item ID and the market product ID, priced at 1.99.
	/// </summary>
	public static NonConsumableItem ST_COMMUNITY = new NonConsumableItem(
			"Ancient Community"
			,"Access to Scarab Tales community server."
			,ST_COMMUNITY_ITEM_ID
			,new PurchaseWithMarket(new MarketItem(ST_COMMUNITY_ITEM_ID, MarketItem.Consumable.NONCONSUMABLE, (float)1.99)));
	
	public static NonConsumableItem ST_EXTRASLOTS = new NonConsumableItem(
			"Extra Download Slots"
			,"Gain 20 more download slots."
			,ST_EXTRASLOTS_ITEM_ID
			,new PurchaseWithMarket(new MarketItem(ST_EXTRASLOTS_ITEM_ID, MarketItem.Consumable.NONCONSUMABLE, (float)0.99)));
	
	
	/** IStoreAssets implementation **/
	
	public int GetVersion() {
		return 0;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
	
	public NonConsumableItem[] GetNonConsumableItems() {
		return new NonConsumableItem[]{ST_COMMUNITY,ST_EXTRASLOTS};
	}
}
