/*
 * Plays pooled sprite effects and floating number effects at world positions, through static calls
 * that all go to one shared instance. Awake stores the first instance, finds the buffer layer,
 * works out the depths and registers the callbacks that finished sprites and numbers invoke.
 * Effects come from per-kind stacks, or are cloned from a prefab that is loaded once and kept
 * inactive under the buffer layer; finished ones are deactivated and pushed back. A static count
 * of running sprite effects fires ActionEndDelegate when it falls back to zero, and number effects
 * never change that count.
 */
using UnityEngine;
using System.Collections;

public class ActionManager : MonoBehaviour {

	public delegate void AllActionEndDelegage();

	/// <summary>
	/// CheckActionNum invokes this once the count of running sprite effects drops to zero, so a
	/// caller can wait for every sprite it started.
	/// </summary>
	public static AllActionEndDelegage ActionEndDelegate = null;

	/// <summary>
	/// Only the first instance to wake is stored, and every static play method dereferences it, so
	/// those calls throw if no instance has woken yet.
	/// </summary>
	private static ActionManager	s_shared_manager;


	private GameObject		Layer_Buffer_Animation;
	/// <summary>
	/// There is one pool per sprite kind. Pop takes from these pools and
	/// SpriteActionCompleteDelegate returns to them, and both pick the stack by matching names.
	/// </summary>
	private Stack mBuffer_Attack = new Stack();
	private Stack mBuffer_Ice = new Stack();
	private Stack mBuffer_LevelUp = new Stack();
	private Stack mBuffer_Town = new Stack();
	private Stack mBuffer_Number = new Stack();

	// Z
	private float mPosStatusZ = 0;
	private float mPosAttackZ = 0;
	private float mPosNumberZ = 0;
	
	// NUmber
	private static int sRunningActionNum = 0;
	
	private ActionNumber mOriginalNumber;
	/// <summary>
	/// Keyed by prefab file name. Each value is an inactive source that CloneSprite instantiates
	/// whenever the matching pool is empty.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, ActionSprite> mOriginalSprite = new System.Collections.Generic.Dictionary<string, ActionSprite>();

	private void Awake()
	{
		if( ActionManager.s_shared_manager == null )
		{
			ActionManager.s_shared_manager = this;
		}

		Layer_Buffer_Animation = Util.FindComponent<GameObject>(gameObject, "98_Buffer_Action");
		// The layer's own depth is used for status effects. Numbers sit 50 units and attacks 51
		// units further along z, so a layer at z 10 gives status 10, numbers 60 and attacks 61.
		mPosStatusZ = Layer_Buffer_Animation.transform.position.z;
		mPosAttackZ = mPosStatusZ + 51f;
		mPosNumberZ = mPosStatusZ + 50f;

		// These static hooks are the only way finished effects return to the pools, so they must
		// be set before any effect plays.
		ActionNumber.NumberActionCompleteDelegate = NumberActionCompleteDelegate;
		ActionSprite.SpriteActionCompleteDelegate = SpriteActionCompleteDelegate;
	}
	
	/// <summary>
	/// Returns false only for a null name. Otherwise it takes a pooled sprite, applies rotation and
	/// flips, starts it after the delay and counts it as running until the completion callback
	/// decrements the count.
	/// </summary>
	public static bool play(string action_name, Vector3 pos, float delay = 0, bool flipX = false, bool flipY = false, int rotateZ = 0)
	{
		if(action_name == null) return false;
		// Pop later replaces this depth with the one chosen for the action kind.
		pos.z = 50.0f;
		
		ActionSprite actionSprite = s_shared_manager.Pop(action_name, pos);
		
		actionSprite.RandRotateZ(rotateZ);
		
		actionSprite.FlipX = flipX;
		actionSprite.FlipY = flipY;
		
		actionSprite.Play(action_name, delay);
		
		sRunningActionNum++;
		
		return true;
	}
	
	#region Number 연출
	/// <summary>
	/// The number comes from the pool already placed at number depth, with its value and delay set.
	/// Like all number effects it is not counted toward ActionEndDelegate.
	/// </summary>
	public static void playCryticalDamage(int number, Vector3 pos, float delay = 0, int direction = -1)
	{
		ActionNumber actioNumber = s_shared_manager.GetActionNumber(number, pos, delay);
		actioNumber.Direction = direction;
		actioNumber.RunAction_CriticalDamage();
	}
	
	public static void playDamage(int number, Vector3 pos, float delay, int direction = -1)
	{
		playDamage(number, pos, delay, direction, Color.white);
	}
	
	public static void playFearDamage(int number, Vector3 pos, float delay, int direction = -1)
	{
		playDamage(number, pos, delay, direction, Color.magenta);
	}
	
	/// <summary>
	/// Shared by the white and magenta variants, which differ only in color.
	/// </summary>
	private static void playDamage(int number, Vector3 pos, float delay, int direction, Color  color)
	{
		ActionNumber actioNumber = s_shared_manager.GetActionNumber(number, pos, delay);
		
		actioNumber.Color = color;
		actioNumber.Direction = direction;
		
		actioNumber.RunAction_Damage();
	}
	
	public static void playPlusNumber(int number, Vector3 pos, Color color, float delay = 0)
	{
		playPlusNumber(number, pos, color, new Vector3(0.75f, 0.75f, 1f), delay);
	}
	
	public static void playPlusNumber(int number, Vector3 pos, Color color, Vector3 scale, float delay = 0)
	{
		// Zero produces no effect at all.
		if(number == 0) return;
		ActionNumber actioNumber = s_shared_manager.GetActionNumber(number, pos, delay);
		
		// Positive values get a leading plus and the given color, while negative values keep their
		// own minus sign and turn red: 12 shows "+12", -5 shows "-5".
		actioNumber.TextMesh.text = Util.SB((number>0)? "+":string.Empty, number.ToString());
		actioNumber.TextMesh.color = (number>0)? color:Color.red;
		actioNumber.TextMesh.scale = scale;
		actioNumber.TextMesh.Commit();
		
		actioNumber.RunAction_Plus();
	}
	
	public ActionNumber GetActionNumber(int number, Vector3 pos, float delay)
	{
		ActionNumber actioNumber = s_shared_manager.PopActionNumber();
		
		actioNumber.Number = number;
		actioNumber.Delay = delay;
		
		// Every number is drawn at the shared number depth, whatever z the caller passed.
		pos.z = mPosNumberZ;
		actioNumber.transform.position = pos;
		
		return actioNumber;
	}
	
	public static void playHp(int number, Vector3 pos)
	{
		// No delay, a fixed 0.65 scale, and green for gains or red otherwise.
		ActionNumber actioNumber = s_shared_manager.GetActionNumber(number, pos, 0);
		
		actioNumber.TextMesh.text = Util.SB((number>0)? "+":string.Empty, number.ToString());
		actioNumber.TextMesh.scale = new Vector3(0.65f, 0.65f, 1f);
		actioNumber.TextMesh.color = (number>0)? Color.green:Color.red;
		actioNumber.TextMesh.Commit();
		
		actioNumber.RunAction_Plus2();
	}
	
	public static void playExp(int number, Vector3 pos)
	{
		ActionNumber actioNumber = s_shared_manager.GetActionNumber(number, pos, 0);
		
		actioNumber.TextMesh.text = Util.SB((number>0)? "+":"-", number.ToString());
		actioNumber.TextMesh.scale = new Vector3(0.65f, 0.65f, 1f);
		actioNumber.TextMesh.color = new Color(0f, 1f, 0.25f, 1f);
		actioNumber.TextMesh.Commit();
		
		actioNumber.RunAction_Plus2();
	}
	#endregion Number
	
	#region Animation 연출
	/// <summary>
	/// The first three branches test whether the name contains a key, and the last three test
	/// whether the key contains the name. So "LevelUp" and "Level" match the fourth branch, while
	/// "LevelUpText" reaches the fifth. "Large_Ice_1" contains both "Ice" and "Large", so it uses
	/// the ice prefab at scale 1.15. Attack and status names share one prefab and pool, but status
	/// names are drawn at the status depth.
	/// </summary>
	private ActionSprite Pop(string action_name, Vector3 pos)
	{
		ActionSprite newActionSprite = null;
		Stack popParent = null;
		
		string filename = null;
		float positon_z = 0f;
		float scale = 1f;
		
		if(action_name.Contains("00_Attack"))
		{
			filename = "00_Action_Attack_Sprite";
			popParent = mBuffer_Attack;
			positon_z = mPosAttackZ;
			scale = 1.5f;
		}
		else if(action_name.Contains("01_Status"))
		{
			filename = "00_Action_Attack_Sprite";
			popParent = mBuffer_Attack;
			positon_z = mPosStatusZ;
			scale = 1.5f;
		}
		else if(action_name.Contains("Ice"))
		{
			filename = "01_Action_Ice_Sprite";
			popParent = mBuffer_Ice;
			positon_z = mPosStatusZ;
			scale = 1.3f;
			
			if(action_name.Contains("Large"))
				scale = 1.15f;
		}
		else if("LevelUp".Contains(action_name))
		{
			filename = "02_Action_Levelup_Sprite";
			popParent = mBuffer_LevelUp;
			positon_z = mPosStatusZ;
			scale = 4f;
		}
		else if("LevelUpText".Contains(action_name))
		{
			filename = "02_Action_Levelup_Sprite";
			popParent = mBuffer_LevelUp;
			positon_z = mPosStatusZ;
		}
		else if("OpenTown".Contains(action_name))
		{
			filename = "03_Action_Town_Sprite";
			popParent = mBuffer_Town;
			positon_z = mPosStatusZ;
			scale = 4f;
		}
		
		// An empty pool gets a fresh clone; otherwise an idle sprite is reused.
		if(popParent.Count == 0)
		{
			newActionSprite = CloneSprite(filename);
		}
		else
		{
			newActionSprite = (ActionSprite)popParent.Pop();
		}
		
		pos.z = positon_z;
		newActionSprite.transform.position = pos;
		newActionSprite.transform.localScale = new Vector3(scale, scale, scale);
		
		newActionSprite.name = action_name;
		// Reactivation is needed because the completion callback deactivated the object before
		// pooling it.
		newActionSprite.gameObject.SetActiveRecursively(true);
		
		return newActionSprite;
	}
	
	/// <summary>
	/// The prefab is loaded from "06_Animation/" plus the file name only once, parked inactive
	/// under the layer and cached. The method returns null when the prefab cannot be loaded. Each
	/// copy is parented to the layer at unit scale, and Pop applies the real scale.
	/// </summary>
	private ActionSprite CloneSprite(string filename)
	{
		ActionSprite originalSprite = null;
		mOriginalSprite.TryGetValue(filename, out originalSprite);
		
		if(originalSprite == null)
		{
			Object prefab = Resources.Load(Util.SB("06_Animation/",filename));
			if(prefab != null)
			{
				GameObject gameObject = (GameObject)Instantiate(prefab);
				gameObject.name = filename+" (Original)";
				gameObject.transform.parent = Layer_Buffer_Animation.transform;
				gameObject.SetActiveRecursively(false);
				originalSprite = gameObject.GetComponent<ActionSprite>();
				
				mOriginalSprite.Add(filename, originalSprite);
			}
			else
				return null;
		}
		
		ActionSprite newSprite = (ActionSprite)Instantiate(originalSprite);
		newSprite.transform.parent = Layer_Buffer_Animation.transform;
		newSprite.transform.localScale = new Vector3(1, 1, 1);
		
		return newSprite;
	}
	
	/// <summary>
	/// Follows the same pattern as CloneSprite, but with a single cached source for all numbers.
	/// </summary>
	private ActionNumber PopActionNumber()
	{
		ActionNumber actionNumber = null;
		
		if(mBuffer_Number.Count == 0)
		{
			if(mOriginalNumber == null)
			{
				Object prefab = Resources.Load("06_Animation/04_ActionNumber");
				if(prefab != null)
				{
					GameObject gameObject = (GameObject)Instantiate(prefab);
					mOriginalNumber = gameObject.GetComponent<ActionNumber>();
					gameObject.SetActiveRecursively(false);
					gameObject.transform.parent = Layer_Buffer_Animation.transform;
				}
			}
			
			actionNumber = (ActionNumber)Instantiate(mOriginalNumber);
			actionNumber.transform.parent = Layer_Buffer_Animation.transform;
		}
		else
			actionNumber = (ActionNumber)mBuffer_Number.Pop();
		
		actionNumber.transform.localScale = new Vector3(1, 1, 1);
		actionNumber.gameObject.SetActiveRecursively(true);
		
		return actionNumber;
	}
	#endregion Animation
	#region Delegate Callback
	/// <summary>
	/// The pool is chosen from the name of the sprite's AnimatedSprite, not the name Pop assigned.
	/// Any name that matches none of the tests, including attack and status names, goes to the
	/// attack pool. After pooling, the running count is decremented.
	/// </summary>
	private void SpriteActionCompleteDelegate(ActionSprite actionSprite)
	{
		Stack stack = null;
		string name = null;
		
		name = actionSprite.AnimatedSprite.name;
		
		actionSprite.gameObject.SetActiveRecursively(false);
		
		if("OpenTown".Contains(name))
			stack = mBuffer_Town;
		else if (name.Contains("LevelUp"))
			stack = mBuffer_LevelUp;
		else if (name.Contains("Ice_1"))
			stack = mBuffer_Ice;
		else
			stack = mBuffer_Attack;
		
		stack.Push(actionSprite);
		
		CheckActionNum();
	}
	
	/// <summary>
	/// Numbers are pooled here but never counted, so ActionEndDelegate does not wait for them.
	/// </summary>
	private void NumberActionCompleteDelegate(ActionNumber actionNum)
	{
		actionNum.gameObject.SetActiveRecursively(false);
		mBuffer_Number.Push(actionNum);
	}
	
	/// <summary>
	/// Clamping at zero means extra completions cannot leave a negative count that would delay the
	/// next end callback.
	/// </summary>
	private void CheckActionNum()
	{
		sRunningActionNum--;
		
		if(sRunningActionNum <= 0)
		{
			sRunningActionNum = 0;
			
			if(ActionEndDelegate != null)
			{
				ActionEndDelegate();
			}
		}
	}
	#endregion Delegate Callback
	// Update is called once per frame
	void Update () 
	{
	
	}
}
