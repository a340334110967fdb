/*
 * A store product ID paired with its price as text.
 */
using UnityEngine;

public class cs_store_product {
	public string productId = string.Empty;
	public string price = string.Empty;
}
