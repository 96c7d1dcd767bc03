/*
 * Holds battle results in a lazily created singleton, covering up to five turns and three mobs
 * with one integer per MON_STATE field. Parse loads every result_i/result_mob/mon_i list from
 * HeroData, deletes each key and resets the cursor to -1. Callers then step through turns with
 * Next and read the current turn through the per-mob accessors, which all index mResult at
 * mCurIndex. Accessors should only be read after Next has returned true.
 */
using UnityEngine;
using System.Collections.Generic;


public class QuestResult {
	
	/// <summary>
	/// Field order matches the position of each value in the string list that SetResult parses. MAX
	/// (17) is the number of fields.
	/// </summary>
	enum MON_STATE{Num=0,Hp,Damage,IsCritical,IsDie,Exp,PanicKind,IsCurse,RecvHp,FearDamage,FreezeDamage,AddDamage,LightDamage,PoisionDamage,DarkDamage,FireDamage,IceDamage,MAX};
	
	private const int MAX_RESULT = 5;
	private const int MAX_MOB = 3;
	
	private static QuestResult	s_shared;
	private  int[,,] mResult;
	
	private int		mCurIndex;
	private int		mResultCount = 5;
	
	private QuestResult()
	{
		mResult = new int[MAX_RESULT,MAX_MOB,(int)MON_STATE.MAX];
		
		init ();
	}
	
	public static QuestResult Shared
	{
		get {
			if (s_shared == null)
			{
				s_shared = new QuestResult();
			}
			
			return s_shared;
		}
	}
	
	/// <summary>
	/// Zeroes the first mResultCount turns, which is all five on construction because the field
	/// starts at 5, then sets the count to 0.
	/// </summary>
	void init ()
	{
		for (int i=0; i < mResultCount; ++i) 
		{
			for (int j=0; j < MAX_MOB; ++j) {
				for (int k=0; k < (int)MON_STATE.MAX; ++k) {
					mResult[i,j,k] = 0;
				}
			}
		}
		
		mResultCount = 0;
	}
	
	public int Order {
		get {
			return mCurIndex;
		}
	}
	
	/// <summary>
	/// After Parse, the first Next moves the cursor from -1 to 0. With mResultCount = 2 it returns
	/// true for turns 0 and 1 and false once the cursor reaches 2.
	/// </summary>
	public bool Next()
	{
		++mCurIndex;
		
		if(mCurIndex<mResultCount){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// A list of exactly 17 entries is parsed into the slot and sets mResultCount to result_i + 1.
	/// A null or wrong-length list zeroes the slot and leaves the count alone. Because Parse runs
	/// in ascending order, the count ends one past the last turn that had any valid mob list. A
	/// non-numeric entry makes int.Parse throw.
	/// </summary>
	public void SetResult (int result_i, int mob_i, List<string> list)
	{
		if (null != list && (int)MON_STATE.MAX == list.Count) 
		{
			for (int i = 0; i < (int)MON_STATE.MAX; ++i) {
				mResult[result_i,mob_i,i] = int.Parse(list[i]);
			}
			
			mResultCount = result_i+1;
		}
		else {
			for (int i = 0; i < (int)MON_STATE.MAX; ++i) {
				mResult[result_i,mob_i,i] = 0;
			}
		}
	}
	
	public void Parse ()
	{
		mCurIndex = -1;
		
		for (int result_i=0; result_i<MAX_RESULT; ++result_i) {
			for (int mon_i = 0; mon_i<MAX_MOB; ++mon_i) {
				
				string key = result_i+"/result_mob/"+mon_i;
				SetResult(result_i, mon_i, HeroData.select_list(key, false));
				HeroData.delete(key, false);
			}
		}
	}
	
	
	public bool isSplash()
	{
		int num = 0;
		
		for (int j = 0; j < MAX_MOB; ++j) {
				
				if (0 < mResult[mCurIndex, j, (int)MON_STATE.AddDamage]) {
					++num;
				}
		}
		
		return (0<num) ? true : false;
	}
	
	public int UnderAttack_MobIndex()
	{
		for (int j = 0; j < MAX_MOB; ++j)
		{
			if (0 < mResult[mCurIndex, j, (int)MON_STATE.Damage]) {
				return j;
			}
		}
		
		// Returned when no mob has positive Damage this turn.
		return 2;		// Character 
	}
		
	/// <summary>
	/// Chooses the element with the largest positive damage. Comparisons are strict, so ties keep
	/// the earlier entry in the order Light, Poison, Dark, Fire, Ice. For example, Fire 30 and Ice
	/// 30 give 00_Attack_Fire, and all zeros give 00_Attack_TwoHand.
	/// </summary>
	public string AttackActionName(int mob_i)
	{
		int compare = 0;
		string result = "00_Attack_TwoHand";
		
		if (0 < mResult[mCurIndex, mob_i, (int)MON_STATE.LightDamage]) {
			compare = mResult[mCurIndex, mob_i, (int)MON_STATE.LightDamage];
			result = "00_Attack_Light";
		}
		if (compare < mResult[mCurIndex, mob_i, (int)MON_STATE.PoisionDamage]) {
			compare = mResult[mCurIndex, mob_i, (int)MON_STATE.PoisionDamage];
			result = "00_Attack_Poison";
		}
		if (compare < mResult[mCurIndex, mob_i, (int)MON_STATE.DarkDamage]) {
			compare = mResult[mCurIndex, mob_i, (int)MON_STATE.DarkDamage];
			result = "00_Attack_Dark";
		}
		if (compare < mResult[mCurIndex, mob_i, (int)MON_STATE.FireDamage]) {
			compare = mResult[mCurIndex, mob_i, (int)MON_STATE.FireDamage];
			result = "00_Attack_Fire";
		}
		if (compare < mResult[mCurIndex, mob_i, (int)MON_STATE.IceDamage]) {
			compare = mResult[mCurIndex, mob_i, (int)MON_STATE.IceDamage];
			result = "00_Attack_Ice";
		}
		
		return result;
	}
	
	public int FreezeDamage(int mob_i)
	{
		return mResult[mCurIndex, mob_i, (int)MON_STATE.FreezeDamage];
	}
	
	public bool IsFreeze(int mob_i)
	{
		return (2==mResult[mCurIndex, mob_i, (int)MON_STATE.PanicKind])?true:false;
	}
	
	public int Damage(int mob_i)
	{		
		return mResult[mCurIndex, mob_i, (int)MON_STATE.Damage];
	}
	
	public bool IsCritical(int mob_i)
	{
		return (0 < mResult[mCurIndex, mob_i, (int)MON_STATE.IsCritical]) ? true : false;
	}
	
	public bool IsCurse(int mob_i)
	{
		return (0 < mResult[mCurIndex, mob_i, (int)MON_STATE.IsCurse])?true:false;
	}
	
	public bool IsFear(int mob_i)
	{
		return (1==mResult[mCurIndex, mob_i, (int)MON_STATE.PanicKind])?true:false;
	}
	
	public int RecvHeal(int mob_i)
	{
		return mResult[mCurIndex, mob_i, (int)MON_STATE.RecvHp];
	}	
	
	public int NewHp(int mob_i)
	{
		return mResult[mCurIndex, mob_i, (int)MON_STATE.Hp];
	}
	
	public int Exp(int mob_i)
	{
		return mResult[mCurIndex, mob_i, (int)MON_STATE.Exp];
	}
	
	/// <summary>
	/// Only PanicKind 1 and 3 map to a status action. Any other value, including the 2 that
	/// IsFreeze checks for, returns null.
	/// </summary>
	public string PanicActionName(int mob_i)
	{
		string result = null;
		
		int k = mResult[mCurIndex, mob_i, (int)MON_STATE.PanicKind];
		
		if (1 == k) {										// Fear
			result = "01_Status_Fear";
		}
		else if (3 == k) {									// Sleeping
			result = "01_Status_Sleep";
		}
		
		return result;
	}
	
}
