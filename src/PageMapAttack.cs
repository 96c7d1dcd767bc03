/*
 * Lets the player choose a troop count for each of six rows sent from the selected city, then
 * moves on to PageMapAttackBuff. updatePage builds the target text from statics on PageMapCityInfo
 * or PageMapSuppress. It also restores the last chosen counts from a HeroData cache keyed by hero
 * name and city, and fills the rows from the cached city army list. MoveToMapAttack copies the
 * rows' choices into the static SelectArmySum, stops on a total of zero, and rewrites the cache
 * only when a value changed. Post_Before_Appear requests the army list when none is cached.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class PageMapAttack : PageManager
{
    tk2dTextMesh Text_Title;
    
    GameObject Text_Target;
    UILabel Target_Label;

    GameObject Text_Start_City;
    UILabel Start_Label;
    
    /// <summary>
    /// Sets the number of army rows. Both the per-city cache and each army-list entry hold one
    /// count per row, in row order.
    /// </summary>
    public static readonly int ARMY_MAX = 6;
    static readonly float ROW_INTERVAL = 93;   // 로우 간격
    ArmyRow[] maArmyRow = new ArmyRow[ARMY_MAX];
    /// <summary>
    /// Static, so the chosen counts outlive the page. updatePage reloads them from the cache, and
    /// MoveToMapAttack overwrites them from the rows.
    /// </summary>
    public static long[] SelectArmySum = new long[ARMY_MAX];
    
    void Awake()
    {
        Text_Title = this.FindComponent<tk2dTextMesh>("01_Text_Title");

        Text_Target = this.FindComponent<GameObject>("02_Text_Target");
        Target_Label = Text_Target.GetComponent<UILabel>();

        Text_Start_City = this.FindComponent<GameObject>("03_Text_Start_City");
        Start_Label = Text_Start_City.GetComponent<UILabel>();

        GameObject armyRow = this.FindComponent<GameObject>("00_ArmyRow");

        // Uses the ArmyRow already on the scene row, or adds one if it is missing. Rows 1–5 are
        // then cloned from that row.
        maArmyRow[0] = armyRow.GetComponent<ArmyRow>();
        if (maArmyRow[0] == null)
        {
            maArmyRow[0] = armyRow.AddComponent<ArmyRow>();
        }

        for (int i = 1; i < ARMY_MAX; i++)
        {
            // Each clone moves down ROW_INTERVAL per index; for example, row 3 sits 279 below row
            // 0.
            Vector3 loc = maArmyRow[0].transform.localPosition;
            loc.y -= ROW_INTERVAL * i;
            GameObject x = (GameObject)Instantiate(maArmyRow[0].gameObject);
            x.transform.parent = maArmyRow[0].transform.parent;
            x.transform.localPosition = loc;
            x.transform.localScale = new Vector3(1, 1, 1);
            maArmyRow[i] = x.GetComponent<ArmyRow>();
            maArmyRow[i].Index = i;
        }
    }


    void ClosePage()
    {
        SoundManager.Play("button_Touch");
        
        gm.MoveToPage("PageMap");
    }

    void MoveToBack()
    {
        SoundManager.Play("button_Touch");
        
        gm.MoveToPage(PrePageName);
    }

    void MoveToTargetHero()
    {
    }

    void MoveToTargetCityMap()
    {
    }

    void MoveToMapAttack()
    {
        SoundManager.Play("button_Touch");
        string key = Army_Cache_Key();
        List<string> cache = HeroData.select_list(key);
        bool isUpdate = false;
        long armyCount = 0;

        // Compares each row with the cached value only until the first difference is found. A
        // non-null cache must hold at least ARMY_MAX entries, or cache[i] throws.
        for (int i = 0; i < ARMY_MAX; i++)
        {
            SelectArmySum[i] = maArmyRow[i].SelectCount;
            armyCount += maArmyRow[i].SelectCount;

            if (!isUpdate && cache != null)
            {
                if (long.Parse(cache[i]) != SelectArmySum[i])
                {
                    isUpdate = true;
                }
            }
        }

        // A total of zero shows an alert and returns before any cache write or page change.
        if ( armyCount == 0 )
        {
            GMPop.Get("PopAlert").content = "请输入征战兵数";
            gm.ShowAlert(null);
            return;
        }
        
        if (cache == null)
        {
            isUpdate = true;
        }


        // Rebuilds the cached list in row order, because updatePage reads it back by index.
        if (isUpdate)
        {
            // All new
            if (cache == null)
            {
                cache = new List<string>();
            }
            else
            {
                cache.Clear();
            }
            
            for (int i = 0; i < ARMY_MAX; i++)
            {
                cache.Add(SelectArmySum[i].ToString());
            }
            HeroData.update_list(key, cache);
        }




        PageMapAttackBuff p = GMPage.Get( "PageMapAttackBuff") as PageMapAttackBuff;
        p.PrePageName = "PageMapAttack";
        gm.MoveToPage("PageMapAttackBuff");
    }

    public override void willAppear()
    {
        updatePage();
    }

    /// <summary>
    /// The key is hero name/selected city number, with /monster name added for 讨伐. For example,
    /// city number 12 with no monster gives &lt;name&gt;/12. updatePage and MoveToMapAttack must
    /// share this key so the saved counts line up.
    /// </summary>
    string Army_Cache_Key()
    {
        if ( PageMapCityInfo.TroopsKind.Equals("讨伐") )
        {
            return Util.SB( new string[] { HeroData.select("name"), "/", PageMapCityList.Selected_CityNumber, "/", PageMapSuppress.Selected_Monster_Name } );
        }
        else
        {
            return Util.SB(new string[] { HeroData.select("name"), "/", PageMapCityList.Selected_CityNumber });
        }
    }
    
    public override void updatePage()
    {
        // Title - 공격, 원조, 파견
        Util.Text(Text_Title, PageMapCityInfo.TroopsKind);


        // 부대 수 갱신
        List<string> cache = HeroData.select_list(Army_Cache_Key());
        // With no cache, every count starts at 0; otherwise the cache must supply ARMY_MAX numeric
        // entries.
        if (cache == null)
        {
            for (int i = 0; i < ARMY_MAX; i++)
            {
                SelectArmySum[i] = 0;
            }
        }
        else
        {
            for (int i = 0; i < ARMY_MAX; i++)
            {
                SelectArmySum[i] = long.Parse(cache[i]);
            }
        }

        // 목표
        StringBuilder sb = Util.CleanStrBuilder();
        // 讨伐 targets show the monster name. Other kinds show the optional hero name, then the city
        // with its continent, area, column and row.
        if (PageMapCityInfo.TroopsKind.Equals("讨伐"))
        {
            sb.Append("讨伐目标 : ");
            sb.Append(PageMapSuppress.Selected_Monster_Name);
        }
        else
        {
            if (PageMapCityInfo.HeroName != null)
            {
                sb.Append("对象 : ");
                sb.Append(PageMapCityInfo.HeroName);
                sb.Append("\n");
            }
            sb.Append("城池 : ");
            sb.Append(PageMapCityInfo.CityName);
            sb.Append(" (");
            sb.Append(PageMapCityInfo.Continent.ToString());
            sb.Append(",");
            sb.Append(PageMapCityInfo.Area.ToString());
            sb.Append(",");
            sb.Append(PageMapCityInfo.Col.ToString());
            sb.Append(":");
            sb.Append(PageMapCityInfo.Row.ToString());
            sb.Append(")");
        }
        Target_Label.text = sb.ToString();




        // 출발 - 
        List<string> list = Get_Army_List();
        // The army list is flat, with five strings per city: first field, city name, kind, start
        // position and army counts. The first record whose first field equals the selected city
        // number is used, and the loop stops there.
        if (list != null)
        {
            int phase = 0;

            string selectCityNumber = PageMapCityList.Selected_CityNumber;
            string hero_id = null;
            string city_name = null;
            int kind = 0;
            string start_xy = null;
            string army_list = null;

            foreach (string s in list)
            {
                switch (phase)
                {
                    case (0): hero_id = s; break;
                    case (1): city_name = s; break;
                    case (2): kind = int.Parse(s); break;
                    case (3): start_xy = s; break;
                    case (4): army_list = s; break;
                }
                if (++phase > 4)
                {
                    phase = 0;
                    
                    if (selectCityNumber.Equals( (hero_id) ))
                    {
                        sb = Util.CleanStrBuilder();
                        sb.Append("出征城池 : ");
                        if (city_name.Length == 0)
                        {
                            sb.Append("[无名城池]");
                        }
                        else
                        {
                            sb.Append(city_name);
                        }
                        
                        // The start position is continent/area/cell. The cell maps to a 1-based
                        // column and row with four per row, matching PageMap's numbering. For
                        // example, cell 15 gives row 14/4+1 = 4 and column 14%4+1 = 3.
                        List<string> xy = Util.Explude(start_xy, "/");
                        int total_cell = int.Parse(xy[2]);
                        int row = (total_cell - 1) / 4 + 1;
                        int col = (total_cell - 1) % 4 + 1;
                        sb.Append(" (" + xy[0] + "," + xy[1] + "," + col + ":" + row + ")\n");
                        Start_Label.text = sb.ToString();

                        List<string> l = Util.Explude(army_list, "/");



                        for (int i = 0; i < ARMY_MAX; i++)
                        {
                            // Kind 1 gives the rows IDs 2–7. Any other kind gives IDs 9–14,
                            // computed as 3 + i + ARMY_MAX.
                            if (kind == 1)
                            {
                                maArmyRow[i].ID = 2 + i;
                            }
                            else
                            {
                                maArmyRow[i].ID = 3 + i + ARMY_MAX;
                            }
                            // Available counts come from the slash-separated list by position. The
                            // selection restored from the cache is applied before Commit.
                            maArmyRow[i].Count = long.Parse(l[i]);
                            maArmyRow[i].SelectCount = SelectArmySum[i];
                            maArmyRow[i].Commit();
                        }

                        break;
                    }
                }
            }
        }
    }

    List<string> Get_Army_List()
    {
        // Returns the cached list only when its update_time entry reads above 0. Otherwise it
        // returns null, which makes Post_Before_Appear send a request.
        if (HeroData.select_time("city_number_for_army_list/update_time") > 0)
        {
            return HeroData.select_list("city_army_list", false);
        }
        
        return null;
    }

    public override void Post_Before_Appear()
    {
        List<string> list = Get_Army_List();
        
        if (list == null )
        {
            // Requests the army list before the page appears whenever none is cached.
            gm.URL( Util.Post( new string[] { "request", "aL" } ) );
        }
    }
}
