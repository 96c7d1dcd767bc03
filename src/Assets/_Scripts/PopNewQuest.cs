/*
 * Builds the alert body from HeroData's new quest id list, one quest title line per id joined by
 * newlines; an empty or missing list leaves content unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class PopNewQuest : PopAlert {

	public override void willAppear ()
	{
		List<string> l_list = HeroData.select_list ("new_quest_list", false);
		if(null != l_list && l_list.Count > 0)
		{
			StringBuilder sb = Util.CleanStrBuilder();
			int i = 0;
			foreach(string str in l_list)
			{
				if(i > 0)
				{
					sb.Append ("\n");
				}
				sb.Append ("任务 : ");
				sb.Append (TableData.select ("quest", str, "title"));
				i++;
			}
			content = sb.ToString ();
		}
	}
}
