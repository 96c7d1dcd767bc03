/*
 * Page whose only behavior moves to "PageHeroLobby" over 0.25f; appear, disappear and updatePage
 * are empty.
 */
using UnityEngine;

public class PageBattleInfo : PageManager
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void MoveToHeroLobby()
	{
		base.gm.MoveToPage("PageHeroLobby", 0.25f);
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
