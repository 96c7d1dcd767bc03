/*
 * Displays one purchasable resource row, gold or mana paid for with crystals, and reports taps on
 * it. The caller fills the string fields Amount, Bonus, Price and PriceDc, sets Kind to choose the
 * icon, then calls Commit, which uses IsActive, IsDc, GetAmount and GetPrice to fill the labels or
 * hide the row's contents. The numeric fields are kept as strings and parsed with int.Parse on
 * each use, so a non-numeric value throws. Releasing the button forwards Index through a static
 * delegate shared by every row.
 */
using UnityEngine;

/// <summary>
/// Class representing row for resources.
/// </summary>
public class ResourceRow : MonoBehaviour
{
	public delegate void TouchDelegate( int index );

	/// <summary>
	/// Static, so one handler serves every row; Index tells the rows apart.
	/// </summary>
	public static	TouchDelegate	Delegate_Resource_Touch;

	UILabel Label_Crystal_Amount;
	UILabel Label_Resource_Amount;
	UILabel Label_Crystal_Amount_Origin;

	tk2dSprite Sprite_Crytal;
	tk2dSprite Sprite_Gold_Mana;

	public tk2dButton Button_Resource;

	public int Index;
	public string Pid;
	public string Amount = "0";
	public string Bonus = "0";
	public string Price = "0";
	/// <summary>
	/// -1 means there is no discounted price.
	/// </summary>
	public string PriceDc = "-1";
	string mKind;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		Label_Crystal_Amount = Util.FindComponent<UILabel>( gameObject, "01_Label_Crystal_Amount" );
		Label_Resource_Amount = Util.FindComponent<UILabel>( gameObject, "01_Label_Resource_Amount" );
		Label_Crystal_Amount_Origin = Util.FindComponent<UILabel>( gameObject, "01_Label_Crystal_Amount_Origin" );

		Sprite_Crytal = Util.FindComponent<tk2dSprite>( gameObject, "01_Sprite_Crytal" );
		Sprite_Gold_Mana = Util.FindComponent<tk2dSprite>( gameObject, "01_Sprite_Gold_Mana" );
		Button_Resource = ( tk2dButton )GetComponent( "tk2dButton" );
		Button_Resource.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate( ButtonUp );

		if( Button_Resource )
			Debug.Log( Button_Resource.name );
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// 할인 체크 
	/// </summary>
	public bool IsDc()
	{
		// A discount counts only when PriceDc is set, non-negative and below Price: Price 100 with
		// PriceDc 80 is a discount, while PriceDc 120 is not.
		int min = int.Parse( PriceDc );

		if( min != -1 )
		{
			int max = int.Parse( Price );

			if( min >= 0 && min < max )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 가격 가져오기 
	/// </summary>
	public string GetPrice( bool is_color = false )
	{
		if( IsDc() )
		{
			// The colored form wraps the price in a green tag when it is discounted and in a white
			// one otherwise.
			if( is_color ) 	return Util.SB( "[00ff00]", PriceDc, "[-]" );
			else			return PriceDc;
		}
		else
		{
			if( is_color ) 	return Util.SB( "[ffffff]", Price, "[-]" );
			else			return Price;
		}
	}

	/// <summary>
	/// 자원 수량 가져오기
	/// </summary>
	public string GetAmount()
	{
		// Amounts are grouped with commas: Amount 12000 and Bonus 500 give the kind color,
		// '12,000', then a green '+ 500'.
		string ret = Util.SB( Color(), int.Parse( Amount ).ToString( "#,##0" ), "[-]" );
		if( int.Parse( Bonus ) > 0 )
		{
			ret = Util.SB( ret, "[00FF00] + ", int.Parse( Bonus ).ToString( "#,##0" ), "[-]" );
		}

		return ret;
	}

	/// <summary>
	/// Color tag for the resource kind.
	/// </summary>
	private string Color()
	{
		if( mKind == "gold" ) return "[ffff00]";
		if( mKind == "mana" ) return "[00ffff]";

		// Other kinds get no opening color tag, though GetAmount still appends the closing one.
		return string.Empty;
	}

	/// <summary>
	/// 사용하는 방법
	/// </summary>
	public void Commit()
	{
		bool is_on = true;
		string amount = "0";
		string price = "0";

		if( IsActive() )
		{
			amount = Util.SB( "x  ", GetAmount() );

			if( IsDc() )
			{
				Label_Crystal_Amount_Origin.gameObject.SetActive( true );
				// The original price is shown next to the discounted one with a red marker.
				Label_Crystal_Amount_Origin.text = Util.SB( Price, "[FF0000] (X)" );
			}
			else
			{
				Label_Crystal_Amount_Origin.text = string.Empty;
			}

			price = Util.SB( "x  ", GetPrice( true ) );
		}
		else
		{
			// A row with nothing to sell hides its labels and icons and loses the press scale-up.
			is_on = false;
			Label_Crystal_Amount_Origin.gameObject.SetActive( false );
		}

		Label_Resource_Amount.text = amount;
		Label_Crystal_Amount.text = price;

		// For an active row this also turns the kind icon back on, overriding the Kind setter, so
		// whatever Commit sets last is what shows.
		Label_Crystal_Amount.gameObject.SetActive( is_on );
		Label_Resource_Amount.gameObject.SetActive( is_on );
		Sprite_Crytal.gameObject.SetActive( is_on );
		Sprite_Gold_Mana.gameObject.SetActive( is_on );
		Button_Resource.targetScale = ( is_on ? 1.015f : 1f );
	}

	/// <summary>
	/// 가격이나 수량이 1개 이상일 경우에만 표시
	/// </summary>
	public bool IsActive()
	{
		// The row shows only with a positive amount and at least one positive price; Amount 0
		// hides it whatever the price.
		if( int.Parse( Amount ) > 0 &&
			( int.Parse( Price ) > 0 || int.Parse( PriceDc ) > 0 ) )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Gets or sets the resource kind.
	/// </summary>
	public string Kind
	{
		set
		{
			mKind = value;

			bool is_on = true;
			string name = string.Empty;

			// Unknown kinds hide the icon and look up an empty sprite name.
			if( mKind == "gold" )		name = "01_Menuicon_Gold";
			else if( mKind == "mana" )	name = "01_Menuicon_Manastone";
			else is_on = false;

			Sprite_Gold_Mana.gameObject.SetActive( is_on );
			Sprite_Gold_Mana.spriteId = Sprite_Gold_Mana.GetSpriteIdByName( name );
		}
		get
		{
			return mKind;
		}
	}

	/// <summary>
	/// Sets the name of the champ.
	/// </summary>
	/// <value>The name of the champ.</value>
	public string ChampName
	{
		set
		{
		}
	}

	/// <summary>
	/// Sets the stats.
	/// </summary>
	/// <value>The stats.</value>
	public string Stats
	{
		set
		{
		}
	}


	#region Events

	private void ButtonUp( tk2dButton sender )
	{
		if( Delegate_Resource_Touch != null )
			Delegate_Resource_Touch( Index );
	}
	#endregion
}
