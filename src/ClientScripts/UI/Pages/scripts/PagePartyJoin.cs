/*
 * A page whose Unity Start and Update hooks and every PageManager lifecycle override have empty
 * bodies, so it adds no behavior of its own.
 */
using UnityEngine;

public class PagePartyJoin : PageManager
{

    #region Members

	
    #endregion

    #region Framework Functions
	void Start () 
    {
	
	}
	
    void Update () 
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
	#endregion

	#region user define fuction

	#endregion
}
