/*
 * Empty PageManager subclass whose Start and Update do nothing.
 */
using UnityEngine;

public class Auction_Sell : PageManager
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
