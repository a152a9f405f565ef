/*
 * Product ids that ShopDataManager compares with shop product ids to find the starter pack and the
 * 14000 product.
 */
namespace Shop {
    public static class BasicProductIds {
		public static readonly string _STARTER_PACK_ID = "STARTER_PACK";
	    public static readonly string _500_SC_ID = "500_SC";
		public static readonly string _1200_SC_ID = "1200_SC";
		public static readonly string _2500_SC_ID = "2500_SC";
		public static readonly string _6500_SC_ID = "6500_SC";
		public static readonly string _14000_SC_ID = "14000_SC";
	}

}
