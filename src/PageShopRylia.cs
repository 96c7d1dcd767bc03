using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// Placeholder page: every PageManager hook is overridden with an empty body, doing nothing.
/// </summary>
public class PageShopRylia : PageManager
{
    
    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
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
