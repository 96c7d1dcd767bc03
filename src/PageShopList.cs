/*
 * Acts as the shop menu page. Each navigation method plays the touch sound and sets a StatusData
 * flag for the destination page before moving to it. Five handlers share one PageShop instance
 * fetched from GMPage and set its selected_Shop first, so that page knows which of five shop kinds
 * to show; the hero tavern and chat have pages of their own.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;

public class PageShopList : PageManager
{
    /// <summary>
    /// Holds the most recently fetched PageShop. It is reassigned on every shop selection, so it is
    /// only written to, never read for state.
    /// </summary>
    PageShop m_PageShop;
    public PageShopList() {}

    
	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    private void MovePageToShopHero()
    {
        SoundManager.Play("button_Touch");
        // The flag is set before moving to PageShopHero, as every shop destination here does.
        StatusData.IsTryPostTrue("PageShopHero"); 
        gm.MoveToPage("PageShopHero", 0.25f);

    }

    private void MoveToPageShopWeapon()
    {
        SoundManager.Play("button_Touch");

        m_PageShop = (PageShop)GMPage.Get("PageShop", true);
        // selected_Shop is set before StatusData and the page move, so PageShop already has its
        // kind when it is shown.
        m_PageShop.selected_Shop = PageShop.Selected_Shop.WeaponShop;

        StatusData.IsTryPostTrue("PageShop");      
        gm.MoveToPage("PageShop", 0.25f);
    }

    private void MoveToPageShopArmor()
    {
        SoundManager.Play("button_Touch");

        m_PageShop = (PageShop)GMPage.Get("PageShop", true);
        m_PageShop.selected_Shop = PageShop.Selected_Shop.ArmorShop;

        StatusData.IsTryPostTrue("PageShop");      
        gm.MoveToPage("PageShop", 0.25f);
    }

    private void MoveToPageShopEtc()
    {
        SoundManager.Play("button_Touch");

        m_PageShop = (PageShop)GMPage.Get("PageShop", true);
        m_PageShop.selected_Shop = PageShop.Selected_Shop.EtcShop;

        StatusData.IsTryPostTrue("PageShop");      
        gm.MoveToPage("PageShop", 0.25f);
    }

    private void MoveToPageShopRamud()
    {
        SoundManager.Play("button_Touch");

        m_PageShop = (PageShop)GMPage.Get("PageShop", true);
        m_PageShop.selected_Shop = PageShop.Selected_Shop.RandomWeaponShop;

        StatusData.IsTryPostTrue("PageShop");
        gm.MoveToPage("PageShop", 0.25f);
    }

    private void MoveToPageShopRylia()
    {
        SoundManager.Play("button_Touch");

        m_PageShop = (PageShop)GMPage.Get("PageShop", true);
        m_PageShop.selected_Shop = PageShop.Selected_Shop.RandomArmorShop;

        StatusData.IsTryPostTrue("PageShop");
        gm.MoveToPage("PageShop", 0.25f);
    }

    private void MoveToChat()
    {
        SoundManager.Play("button_Touch");

        // Unlike the shop destinations, chat is opened without setting a StatusData flag.
        gm.MoveToPage("PageChat", 0.25f);
    }
        

    public override void willAppear()
    {
        SoundManager.Play("Store_View");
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
