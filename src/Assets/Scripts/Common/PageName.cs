/// <summary>
/// Page names for GMPage.Get, which loads "04_PagePrefab/" plus the name and needs a class of that
/// same name on the prefab.
/// </summary>
public class PageName
{
	public const string PageLogo = "PageLogo";
	public const string PageLoading = "PageLoading";
	public const string PageHeroLobby = "PageHeroLobby";
	public const string PageArmy = "PageArmy";
	public const string PageCity = "PageCity";
	public const string PageDraft = "PageDraft";

	public const string PageTopHeroProperityInfo = "PageTopHeroProperityInfo";
	public const string PageDisplayHeroState = "PageDisplayHeroState";
	public const string PageBottomHeroMenu = "PageBottomHeroMenu";
}
