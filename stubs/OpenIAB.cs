// Stand-in for the OpenIAB billing service: it answers unpaid, and only a test's own call adds to paid.
using System.Collections.Generic;

public static class OpenIAB {
	public static HashSet<string> paid = new HashSet<string>();

	public static bool purchaseProduct (string sku) { return paid.Contains(sku); }
}
