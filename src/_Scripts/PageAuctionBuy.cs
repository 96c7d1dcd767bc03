/*
 * Page whose only behavior moves to "PageAuctionSell" over 0.25f; every page lifecycle override is
 * empty.
 */
using UnityEngine;

public class PageAuctionBuy : PageManager
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void MoveoToAuctionSell()
	{
		base.gm.MoveToPage("PageAuctionSell", 0.25f);
	}

	public override void willAppear()
	{
	}

	public override void appear()
	{
	}

	public override void disappear()
	{
	}

	public override void updatePage()
	{
	}
}
