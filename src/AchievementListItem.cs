/*
 * Holds the name, finish and point labels of one achievement list row, found by child name in
 * Awake; isFinish greys all three to mark a completed entry.
 */
using UnityEngine;
using static GM;

public class AchievementListItem : MonoBehaviour 
{
	public tk2dTextMesh name;
	public tk2dTextMesh finish;
	public tk2dTextMesh point;

	void Awake()
	{
		name = Util.FindComponent<tk2dTextMesh>(gameObject, "01_Item_Name");
		finish = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Item_Finish");
		point = Util.FindComponent<tk2dTextMesh>(gameObject, "03_Item_Point");
	}

	public void isFinish()
	{
		name.color = Color.gray;
		finish.color = Color.gray;
		point.color = Color.gray;
	}
		
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
