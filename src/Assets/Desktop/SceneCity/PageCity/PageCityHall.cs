using UnityEngine;

public class PageCityHall : PageManager
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Switches to PageChat with the same 0.25 transition time the other city pages use.
	/// </summary>
	void MoveToChat()
	{
		gm.MoveToPage("PageChat", 0.25f);
	}
	
	public override void willAppear ()
	{
	}
	
	public override void appear ()
	{
	}
	
	public override void disappear ()
	{
	}
	
	public override void updatePage ()
	{
	}
}
