/*
 * Page whose only behavior moves to "PageAuctionBuy" over 0.25f; every page lifecycle override is
 * empty.
 */
using UnityEngine;

public class PageAuctionSell : PageManager
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void MoveoToAuctionBuy()
	{
		base.gm.MoveToPage("PageAuctionBuy", 0.25f);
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
