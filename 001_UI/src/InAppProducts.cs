/*
 * Lazily builds and caches one purchasable product per offer, each identified by the app's bundle
 * id with a fixed suffix appended. Each getter creates its product on first read and returns that
 * same cached instance afterwards, so AppProfile.Instance must be ready before any product is
 * first read. All five products are registered as consumable.
 */
using Hive.InAppPurchases;

public static class InAppProducts
{
    /// <summary>
    /// Each backing field stays null until its getter first runs.
    /// </summary>
    private static InAppProduct _iapDoubleCrystals = null;
    private static InAppProduct _iapDoubleCrystalsSale;
    private static InAppProduct _iapAllCharacters;
    private static InAppProduct _iapInfiniteKeys;
    private static InAppProduct _iapRemoveAds;

    public static InAppProduct DoubleCrystals
    {
        get
        {
            if (_iapDoubleCrystals == null)
                _iapDoubleCrystals = new InAppProduct(AppProfile.Instance.BundleId + ".iap.doublecrystals", InAppProductType.Consumable);

            return _iapDoubleCrystals;
        }
    }

    public static InAppProduct DoubleCrystalsSale
    {
        get
        {
            if (_iapDoubleCrystalsSale == null)
                _iapDoubleCrystalsSale = new InAppProduct(AppProfile.Instance.BundleId + ".iap.doublecrystals.sale", InAppProductType.Consumable);

            return _iapDoubleCrystalsSale;
        }
    }
    
    public static InAppProduct AllCharacters
    {
        get
        {
            if (_iapAllCharacters == null)
                _iapAllCharacters = new InAppProduct(AppProfile.Instance.BundleId + ".iap.allcharacters", InAppProductType.Consumable);

            return _iapAllCharacters;
        }
    }
    
    public static InAppProduct InfiniteKeys
    {
        get
        {
            if (_iapInfiniteKeys == null)
                _iapInfiniteKeys = new InAppProduct(AppProfile.Instance.BundleId + ".iap.infinitekeys", InAppProductType.Consumable);

            return _iapInfiniteKeys;
        }
    }

    public static InAppProduct RemoveAds
    {
        get
        {
            if (_iapRemoveAds == null)
                _iapRemoveAds = new InAppProduct(AppProfile.Instance.BundleId + ".iap.noads", InAppProductType.Consumable);

            return _iapRemoveAds;
        }
    }
}
