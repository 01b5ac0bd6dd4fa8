/// <summary>
/// One product id; tests buy it and store it as the remove-ads flag.
/// </summary>
public static class AppConstants {

	public static string[] productList = { "gts_unlock_remove_ads" };
}
