/*
 * Lets the player tick up to BUFF_MAX buff rows before a troop command is sent to the map server,
 * and shows their summed crystal cost. Awake clones the scene's single row into the others and
 * routes every row's commit toggle to Delegate_Commit, which copies the row state into the static
 * IsCommitBuff array and recomputes the total. MoveToTargetCityMap picks the command from
 * PageMapCityInfo.TroopsKind, reads the selections held in static fields of other map pages, posts
 * the command with Buff_String attached, and stores a tag in ci. success_Recv_Data later uses that
 * tag to set the map alert and return to PageMap, and willAppear clears the rows and the total on
 * each visit.
 */
using System;
using System.Text;
using UnityEngine;

public class PageMapAttackBuff : PageManager
{
	public static readonly int BUFF_MAX = 6;

	private static readonly float ROW_INTERVAL = 120f;

	/// <summary>
	/// Static, so the chosen buffs are held outside any one page instance; index i stands for row i
	/// and is read by Buff_String.
	/// </summary>
	public static bool[] IsCommitBuff = new bool[PageMapAttackBuff.BUFF_MAX];

	private tk2dTextMesh Text_Crystal_Sum;

	private tk2dTextMesh Text_All;

	/// <summary>
	/// Last total shown on screen, reported through td_Coin_Change once the server accepts a
	/// command.
	/// </summary>
	private int crystalSum;

	private BuffRow[] maBuffRow = new BuffRow[PageMapAttackBuff.BUFF_MAX];

	private PopPeaceCancel popPeaceCancel;

	private void Awake()
	{
		Text_Crystal_Sum = FindComponent<tk2dTextMesh>("03_Text_Crystal_Sum");
		Text_All = FindComponent<tk2dTextMesh>("Text_All");
		// The scene holds only the first row; a BuffRow component is added if it lacks one, and
		// the remaining rows are cloned from it below.
		GameObject gameObject = FindComponent<GameObject>("00_BuffRow");
		maBuffRow[0] = gameObject.GetComponent<BuffRow>();
		if (maBuffRow[0] == null)
		{
			maBuffRow[0] = gameObject.AddComponent<BuffRow>();
		}
		for (int i = 1; i < PageMapAttackBuff.BUFF_MAX; i++)
		{
			Vector3 localPosition = maBuffRow[0].transform.localPosition;
			// Each clone sits ROW_INTERVAL lower per step, so with 120 the row at i = 3 is placed
			// 360 units below row 0.
			localPosition.y -= PageMapAttackBuff.ROW_INTERVAL * (float)i;
			// The copy carries the BuffRow component of row 0, so the GetComponent call below
			// finds one on every clone.
			GameObject val = (GameObject)UnityEngine.Object.Instantiate(maBuffRow[0].gameObject);
			val.transform.parent = maBuffRow[0].transform.parent;
			val.transform.localPosition = localPosition;
			val.transform.localScale = new Vector3(1f, 1f, 1f);
			maBuffRow[i] = val.GetComponent<BuffRow>();
			// Delegate_Commit receives this Index and uses it as the position in maBuffRow and
			// IsCommitBuff.
			maBuffRow[i].Index = i;
		}
		// Delegate_Commit on BuffRow is a static field, so one callback serves all rows and the
		// last page to run Awake replaces any earlier one.
		BuffRow.Delegate_Commit = new BuffRow.CommitDelegate(Delegate_Commit);
	}

	/// <summary>
	/// Rescans every row instead of adjusting by the toggled row's cost, so the total always
	/// matches the rows. For example, rows 0 and 2 committed with costs 10 and 5 give a total of 15
	/// and a count of 2, which is below 6, so Text_All stays white.
	/// </summary>
	private void Delegate_Commit(int index)
	{
		IsCommitBuff[index] = maBuffRow[index].IsCommit;
		int num = 0;
		int num2 = 0;
		for (int i = 0; i < PageMapAttackBuff.BUFF_MAX; i++)
		{
			if (maBuffRow[i].IsCommit)
			{
				num += maBuffRow[i].CrystalCost;
				num2++;
			}
		}
		if (num2 == PageMapAttackBuff.BUFF_MAX)
		{
			Text_All.color = Color.green;
		}
		else
		{
			Text_All.color = Color.white;
		}
		Text_All.Commit();
		Util.Text(Text_Crystal_Sum, Util.SB(new string[2]
		{
			"水晶总计 : ",
			num.ToString()
		}));
		crystalSum = num;
	}

	/// <summary>
	/// Lists the 1-based positions of the set entries in IsCommitBuff, joined by ":"; rows 0, 2 and
	/// 5 give "1:3:6", and no rows give an empty string.
	/// </summary>
	private string Buff_String()
	{
		StringBuilder stringBuilder = Util.CleanSB();
		for (int i = 1; i <= PageMapAttackBuff.BUFF_MAX; i++)
		{
			if (IsCommitBuff[i - 1])
			{
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append(":");
				}
				stringBuilder.Append(i.ToString());
			}
		}
		return stringBuilder.ToString();
	}

	private void MoveToBack()
	{
		gm.MoveToPage(base.PrePageName, 0.25f);
	}

	private void ClosePage()
	{
		gm.MoveToPage("PageMap", 0.25f);
	}

	private bool IsAllCheck()
	{
		for (int i = 0; i < PageMapAttackBuff.BUFF_MAX; i++)
		{
			if (!maBuffRow[i].IsCommit)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Toggles every row at once: if all are committed they are all cleared and the total becomes
	/// 0, otherwise all are committed and every row's cost is summed.
	/// </summary>
	private void CheckAllBuff()
	{
		bool flag = !IsAllCheck();
		int num = 0;
		for (int i = 0; i < PageMapAttackBuff.BUFF_MAX; i++)
		{
			maBuffRow[i].IsCommit = flag;
			IsCommitBuff[i] = flag;
			if (flag)
			{
				num += maBuffRow[i].CrystalCost;
			}
		}
		if (flag)
		{
			Text_All.color = Color.green;
		}
		else
		{
			Text_All.color = Color.white;
		}
		Text_All.Commit();
		Util.Text(Text_Crystal_Sum, Util.SB(new string[2]
		{
			"水晶总计 : ",
			num.ToString()
		}));
		crystalSum = num;
	}

	/// <summary>
	/// "征战" and "远征" send attack or occupy (num 0 or 1); if the selected city still has peace time
	/// left, PopPeaceCancel is shown instead, given num and this page, and nothing is sent yet.
	/// </summary>
	private void MoveToTargetCityMap()
	{
		if (PageMapCityInfo.TroopsKind.Equals("征战") || PageMapCityInfo.TroopsKind.Equals("远征"))
		{
			int num = 0;
			if (PageMapCityInfo.TroopsKind.Equals("远征"))
			{
				num = 1;
			}
			if (HeroData.select_time(Util.SB(new string[2]
			{
				"city/peace_time/",
				PageMapCityList.Selected_CityNumber
			}), true, false) > 0f)
			{
				if (popPeaceCancel == null)
				{
					// The popup is fetched once, cached, and hidden before its first use.
					popPeaceCancel = (PopPeaceCancel)GMPop.Get("PopPeaceCancel");
					popPeaceCancel.transform.gameObject.SetActiveRecursively(false);
				}
				popPeaceCancel.mState = num;
				popPeaceCancel.mPageAttackBF = this;
				gm.ShowPopUp("PopPeaceCancel", false, null);
				return;
			}
			if (num == 0)
			{
				if (URL_Cmd("attack"))
				{
					ci = "cmd_attack";
					return;
				}
			}
			else if (URL_Cmd("occupy"))
			{
				ci = "cmd_occupy";
				return;
			}
			return;
		}
		// "支援" packs the city, coordinates and SelectSum[2..7] into the cmd value and sends
		// SelectSum[0] and [1] as the separate g and m fields.
		if (PageMapCityInfo.TroopsKind.Equals("支援"))
		{
			string text = Util.SB(new string[21]
			{
				"volun",
				":",
				PageMapCityList.Selected_CityNumber,
				":",
				PageMap.SelectContinent.ToString(),
				":",
				PageMap.SelectArea.ToString(),
				":",
				PageMapCityInfo.Cell.ToString(),
				":",
				PageMapVolunteer.SelectSum[2].ToString(),
				":",
				PageMapVolunteer.SelectSum[3].ToString(),
				":",
				PageMapVolunteer.SelectSum[4].ToString(),
				":",
				PageMapVolunteer.SelectSum[5].ToString(),
				":",
				PageMapVolunteer.SelectSum[6].ToString(),
				":",
				PageMapVolunteer.SelectSum[7].ToString()
			});
			WWWForm url = Util.Post(new string[12]
			{
				"do",
				"map",
				"cmd",
				text,
				"g",
				PageMapVolunteer.SelectSum[0].ToString(),
				"m",
				PageMapVolunteer.SelectSum[1].ToString(),
				"request",
				"bbI:r2:aL",
				"buff",
				Buff_String()
			});
			if (gm.URL(url))
			{
				ci = "cmd_volun";
			}
			return;
		}
		// Any other TroopsKind is sent as subdue, with the selected monster ID and six army
		// counts, and a request value that embeds the selected city number.
		string text2 = Util.SB(new string[17]
		{
			"subdue",
			":",
			PageMapCityList.Selected_CityNumber,
			":",
			PageMapSuppress.Selected_Monster_ID,
			":",
			PageMapAttack.SelectArmySum[0].ToString(),
			":",
			PageMapAttack.SelectArmySum[1].ToString(),
			":",
			PageMapAttack.SelectArmySum[2].ToString(),
			":",
			PageMapAttack.SelectArmySum[3].ToString(),
			":",
			PageMapAttack.SelectArmySum[4].ToString(),
			":",
			PageMapAttack.SelectArmySum[5].ToString()
		});
		WWWForm url2 = Util.Post(new string[8]
		{
			"do",
			"map",
			"cmd",
			text2,
			"request",
			Util.SB(new string[3]
			{
				"bbI:r2:msI-",
				PageMapCityList.Selected_CityNumber,
				":aL"
			}),
			"buff",
			Buff_String()
		});
		if (gm.URL(url2))
		{
			ci = "cmd_subdue";
		}
	}

	/// <summary>
	/// Builds "kind:city:continent:area:cell" followed by six army counts. It returns true only
	/// when gm.URL accepts the post, and callers set ci only then.
	/// </summary>
	private bool URL_Cmd(string kind)
	{
		string text = Util.SB(new string[2]
		{
			kind,
			":"
		});
		text = Util.SB(new string[20]
		{
			text,
			PageMapCityList.Selected_CityNumber,
			":",
			PageMap.SelectContinent.ToString(),
			":",
			PageMap.SelectArea.ToString(),
			":",
			PageMapCityInfo.Cell.ToString(),
			":",
			PageMapAttack.SelectArmySum[0].ToString(),
			":",
			PageMapAttack.SelectArmySum[1].ToString(),
			":",
			PageMapAttack.SelectArmySum[2].ToString(),
			":",
			PageMapAttack.SelectArmySum[3].ToString(),
			":",
			PageMapAttack.SelectArmySum[4].ToString(),
			":",
			PageMapAttack.SelectArmySum[5].ToString()
		});
		WWWForm url = Util.Post(new string[8] { "do", "map", "cmd", text, "request", "bbI:r2:aL", "buff", Buff_String() });
		if (gm.URL(url))
		{
			HeroData.update("army_update_time", "0", false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// An empty ci means no command is pending, so responses to other requests are ignored. The
	/// cached army lists are deleted so they are fetched again.
	/// </summary>
	public override void success_Recv_Data()
	{
		if (!string.IsNullOrEmpty(ci))
		{
			switch (ci)
			{
			case "cmd_attack":
				PageMap.AlertString = "攻击部队已出发.\n战斗结束之后可通过邮件查看战斗结果.";
				HeroData.update("army_update_time", "0", false);
				break;
			case "cmd_occupy":
				PageMap.AlertString = "占领部队已出发.\n战斗结束之后可通过邮件查看战斗结果.";
				HeroData.update("army_update_time", "0", false);
				break;
			case "cmd_volun":
				PageMap.AlertString = "支援部队已出发.";
				break;
			case "cmd_subdue":
				PageMap.AlertString = "讨伐部队已出发.\n战斗结束之后可通过邮件查看战斗结果.";
				HeroData.update("army_update_time", "0", false);
				break;
			}
			HeroData.delete("city_number_for_army_list/update_time", false);
			HeroData.delete("city_army_list", false);
			iOS_InAppPurchase.GetInstance().td_Coin_Change("出征", crystalSum);
			gm.MoveToPage("PageMap", 0.25f);
		}
	}

	public override void willAppear()
	{
		// Cleared first so a tag from an earlier visit cannot trigger the success handling.
		ci = null;
		updatePage();
		Text_All.color = Color.white;
		Text_All.Commit();
	}

	public override void updatePage()
	{
		for (int i = 1; i <= PageMapAttackBuff.BUFF_MAX; i++)
		{
			// IDs run from "100001" to "100006" for rows 0 to 5.
			maBuffRow[i - 1].ID = Util.SB(new string[2]
			{
				"10000",
				i.ToString()
			});
			maBuffRow[i - 1].IsCommit = false;
			IsCommitBuff[i - 1] = false;
		}
		crystalSum = 0;
		Util.Text(Text_Crystal_Sum, "水晶总计 : 0");
	}

	/// <summary>
	/// Repeats the send step of MoveToTargetCityMap without the peace-time check; _index has the
	/// same 0/1 meaning as the num value passed to popPeaceCancel.mState.
	/// </summary>
	public void PaceCancelAndAttack(int _index)
	{
		if (_index == 0)
		{
			if (URL_Cmd("attack"))
			{
				ci = "cmd_attack";
			}
		}
		else if (URL_Cmd("occupy"))
		{
			ci = "cmd_occupy";
		}
	}
}
