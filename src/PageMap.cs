/*
 * Shows one area of the world map as a 4×7 grid of tiles and lets the player step or jump between
 * continents 1–30 and areas 1–220. The selected continent and area live in static fields, so other
 * pages and later visits share them. Tile data for each pair is read from HeroData under a
 * map_tile key, and it is requested again when it is missing or when the shared map_tile_time
 * timer reads 0. The navigation handlers change the selection through UpdateNumber and call
 * Check_Info only when the selection actually changed. success_Recv_Data and updatePage copy the
 * flat tile list into the grid, and a tile click fills PageMapCityInfo's statics and opens that
 * page.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageMap : PageManager
{
    /// <summary>
    /// Static hand-off values for the next visit. appear uses IsPopMoveCity, AlertString, GoCol and
    /// GoRow, and Post_Before_Appear uses GoContinet and GoArea, clearing them after use. A zero in
    /// GoCol, GoRow, GoContinet or GoArea means no pending jump.
    /// </summary>
    public static bool IsPopMoveCity;
    public static string AlertString;  // about result battle
    public static int GoContinet;
    public static int GoArea;
    public static int GoCol;
    public static int GoRow;


    tk2dTextMesh Text_Continent_Number;
    tk2dTextMesh Text_Area_Number;

    EpicKeyPadController epicKeyPadController = new EpicKeyPadController();
    /// <summary>
    /// Tracks which field the keypad is editing: 0 for continent and 1 for area.
    /// NumberKeyPad_Editting uses it to choose both the upper limit and the label it writes to.
    /// </summary>
    int mSelect_Text_Number;

    GameObject Object_SelectGlow;

    List<string> mTileList;

    /// <summary>
    /// The grid is COL_MAX columns by ROW_MAX rows, indexed [col,row]. updatePage and
    /// Delegate_MapClick number cells row by row with 4 per row, which must stay equal to COL_MAX.
    /// </summary>
    static readonly int COL_MAX = 4;
    static readonly int ROW_MAX = 7;
    static readonly float COL_INTERVAL = 160;
    static readonly float ROW_INTERVAL = 84.5f;
    MapTile[,] maTile = new MapTile[COL_MAX, ROW_MAX];

    /// <summary>
    /// The current selection, shared by every instance and kept across visits. CheckSelectNum keeps
    /// continent in 1–30 and area in 1–220.
    /// </summary>
    public static int SelectContinent = 1;
    public static int SelectArea = 1;

    tk2dStaticSpriteBatcher mMapBatcher;


    void Awake()
    {
        Text_Continent_Number   = this.FindComponent<tk2dTextMesh>("03_\u0010Txt_Continent_Number");
        Text_Area_Number        = this.FindComponent<tk2dTextMesh>("03_\u0010Txt_Area_Number");

        Object_SelectGlow = this.FindComponent<GameObject>("00_SelectGlow");
        
        // Only the tile already placed in the scene is looked up; the other 27 are cloned from it.
        // Its position is therefore the top-left anchor of the grid, and its sprite bounds set the
        // spacing.
        maTile[0, 0] = this.AddComponent<MapTile>("00_Button_MapTile");
        maTile[0, 0].IndexCol = 0;
        maTile[0, 0].IndexRow = 0;
        GameObject o = maTile[0, 0].gameObject;
        Vector3 loc = o.transform.localPosition;
        Bounds b = maTile[0, 0].Sprite_Map.GetBounds();
        

        for (int c = 0; c < COL_MAX; c++)
        {
            for (int r = 0; r < ROW_MAX; r++)
            {
                if (c == 0 && r == 0)
                {
                    continue;
                }

                // Each clone sits one sprite width right per column and one sprite height down per
                // row, scaled by 0.99 so neighbouring tiles overlap slightly. For example, with a
                // 160-wide sprite, column 2 lands 316.8 to the right of the original tile.
                GameObject x = (GameObject) Instantiate(o);
                
                x.transform.parent = o.transform.parent;
                x.transform.localPosition = new Vector3(loc.x + b.size.x * 0.99f * c, loc.y + -(b.size.y * 0.99f * r), loc.z);
                x.transform.localScale = new Vector3(1f, 1f, 1f);
                maTile[c, r] = x.GetComponent<MapTile>();
                maTile[c, r].IndexCol = c;
                maTile[c, r].IndexRow = r;
                // Clones start with a random type and relation 0 until updatePage writes real
                // data. The original tile at [0,0] is left with whatever values it already had.
                maTile[c, r].Type = TestRandMapTile();
                maTile[c, r].Relation = 0;
            }
        }

        // The delegate is set through the type name, so the most recently woken PageMap receives
        // every tile click.
        MapTile.Delegate_MapClick = Delegate_MapClick;
    }



    // 임시.
    int TestRandMapTile()
    {
        // Maps a draw of 1–12 to one of twelve tile types, and any other draw falls back to type
        // 1.
        int rand = (int)Util.RandRange(1, 12);

        switch (rand)
        {
            case 1: return 1;
            case 2: return 2;
            case 3: return 3;
            case 4: return 4;
            case 5: return 5;
            case 6: return 6;
            case 7: return 7;
            case 8: return 8;
            case 9: return 11;
            case 10: return 12;
            case 11: return 21;
            case 12: return 22;

            default: return 1;
        }
    }






    /// <summary>
    /// Stores the pair and refreshes both number labels only when it differs from the current
    /// selection, and returns true only in that case. Callers use this result to avoid
    /// re-requesting the area already shown.
    /// </summary>
    bool UpdateNumber(int continent, int area)
    {
        if ( SelectArea != area || SelectContinent != continent)
        {
            SelectArea = area;
            SelectContinent = continent;
            Util.Text(Text_Continent_Number, SelectContinent.ToString());
            Util.Text(Text_Area_Number, SelectArea.ToString());

            return true;
        }

        return false;
    }

    







    void Check_Info()
    {
        // If no tiles are cached for this pair, or the shared timer has run out, a request is sent
        // instead of drawing. The timer check also clears every cached map_tile entry. For
        // continent 3 and area 15, the request value is "mI-3-15".
        mTileList = Get_Tile_List(SelectContinent, SelectArea);

        if (mTileList == null || Is_Post_Time() )
        {
            if (gm.URL(Util.Post(new string[] {"request", Util.SB(new string[] { "mI-", SelectContinent.ToString(), "-", SelectArea.ToString() }) })))
            {
                // The tag is set only when the request call returns true, so success_Recv_Data
                // reloads tiles only after a request that was actually sent.
                ci = "request_tile";
            }
            return;
        }

        updatePage();
    }

    List<string> Get_Tile_List(int contient, int area)
    {
        // Keys have the form map_tile/<continent>/<area>, for example map_tile/3/15.
        // Delete_Tile_List must build the same string.
        string key = Util.SB(new string[] { "map_tile/", contient.ToString(), "/", area.ToString() });
        return HeroData.select_list(key, false);
    }

    public static void Delete_Tile_List(int contient, int area)
    {
        string key = Util.SB(new string[] { "map_tile/", contient.ToString(), "/", area.ToString() });
        // Also removes the companion update_time entry for that area, so no stale timestamp is
        // left behind.
        string key2 = Util.SB(new string[] { key, "/update_time" });
        HeroData.delete(key, false);
        HeroData.delete(key2, false);
    }

    void MoveToMapCityList()
    {
        SoundManager.Play("button_Touch");
        PageMapCityList page = GMPage.Get("PageMapCityList") as PageMapCityList;
        page.PrePageName = "PageMap";
        page.NextPageName = "PageMap";
        gm.MoveToPage("PageMapCityList");
    }

    void MoveToMapCityInfo()
    {        
        SoundManager.Play("button_Touch");
        
        gm.MoveToPage("PageMapCityInfo", 0.5f);
    }

    void MoveToMapSupress()
    {
        SoundManager.Play("button_Touch");
        
        // Unlike MoveToMapCityList, this sends the city list on to PageMapSuppress and sets the
        // troops kind to 讨伐. PageMapAttack later checks that value to choose its cache key and its
        // target text.
        PageMapCityList page = GMPage.Get("PageMapCityList") as PageMapCityList;
        page.PrePageName = "PageMap";
        page.NextPageName = "PageMapSuppress";
        
        PageMapCityInfo.TroopsKind = "讨伐";
        
        gm.MoveToPage("PageMapCityList");
    }



    void Message_Continent()
    {
        epicKeyPadController.m_editInputData = Text_Continent_Number;
        // 30 is the same continent limit that NumberKeyPad_Editting and CheckSelectNum apply.
        epicKeyPadController.m_MaxAmount = 30;
        epicKeyPadController.CallKeyPad();
        EpicKeyPadController.epicKeyPad.IsInit = true;
        mSelect_Text_Number = 0;
    }

    void Message_Area()
    {
        epicKeyPadController.m_editInputData = Text_Area_Number;
        epicKeyPadController.m_MaxAmount = 220;
        epicKeyPadController.CallKeyPad();
        EpicKeyPadController.epicKeyPad.IsInit = true;
        mSelect_Text_Number = 1;
    }

    public override void NumberKeyPad_Editting(string text)
    {
        //  최대값제한
        int number = int.Parse(text);

        // Typed input is capped to the active field's range before it is written back. A value
        // below 1 becomes 0, and neither label is updated in that case. int.Parse throws if the
        // text is not an integer.
        if (number < 1)
        {
            number = 0;
        }
        else if (mSelect_Text_Number == 0)
        {
            if (number > 30)
            {
                number = 30;
            }
            Util.Text(Text_Continent_Number, number.ToString());
        }
        else
        {
            if (number > 220)
            {
                number = 220;
            }
            Util.Text(Text_Area_Number, number.ToString());
        }
    }

    void Message_L()
    {
        // Clamps the stored selection into range first, so the step always starts from a valid
        // pair.
        CheckSelectNum();
        int selectArea = SelectArea;
        int selectContinent = SelectContinent;
        // Steps back one area and wraps to area 220 of the previous continent; for example,
        // continent 3 area 1 becomes continent 2 area 220. At continent 1 area 1 the pair stays
        // the same, UpdateNumber returns false, and no request is made.
        if ((selectArea = selectArea - 1) < 1)
        {
            if ((selectContinent = selectContinent - 1) < 1)
            {
                selectContinent = 1;
                selectArea = 1;

            }
            else
            {
                selectArea = 220;
            }
        }
        if (UpdateNumber(selectContinent, selectArea))
        {
            Check_Info();
        }
    }

    void Message_R()
    {
        CheckSelectNum();
        int selectArea = SelectArea;
        int selectContinent = SelectContinent;
        // Mirrors Message_L: continent 3 area 220 becomes continent 4 area 1. At continent 30 area
        // 220 the pair stays the same and nothing is requested.
        if ((selectArea = selectArea + 1) > 220)
        {
            if ((selectContinent = selectContinent + 1) > 30)
            {
                selectContinent = 30;
                selectArea = 220;

            }
            else
            {
                selectArea = 1;
            }
        }
        if (UpdateNumber(selectContinent, selectArea))
        {
            Check_Info();
        }

    }



    void Message_Warp()
    {
        CheckSelectNum();
        // Jumps to whatever the two labels currently show. NumberKeyPad_Editting caps those values
        // at 30 and 220 when it writes them.
        int continent = int.Parse(Text_Continent_Number.text);
        int area = int.Parse(Text_Area_Number.text);
        if (UpdateNumber(continent, area))
        {
            Check_Info();
        }
    }



    void CheckSelectNum()
    {
        // Clamps the stored selection into continent 1–30 and area 1–220. UpdateNumber stores the
        // pair and relabels only if clamping changed something.
        int continent = SelectContinent;
        int area = SelectArea;

        if (area < 1)
        {
            area = 1;
        }
        else if (area > 220)
        {
            area = 220;
        }

        if (continent < 1)
        {
            continent = 1;
        }
        else if (continent > 30)
        {
            continent = 30;
        }
        UpdateNumber(continent, area);
    }



    void Delegate_MapClick(int index_c, int index_r)
    {
        Object_SelectGlow.SetActiveRecursively(true);
        Object_SelectGlow.transform.localPosition = maTile[index_c, index_r].transform.localPosition;
        
        PageMapCityInfo.Continent = maTile[index_c, index_r].Continent;
        PageMapCityInfo.Area = maTile[index_c, index_r].Area;
        // Cells are numbered row by row from 1, with 4 per row. For example, column index 2 and
        // row index 3 give 3*4+2+1 = 15, with the 1-based Col 3 and Row 4.
        PageMapCityInfo.Cell = (index_r * 4) + index_c + 1;
        PageMapCityInfo.Col = index_c + 1;
        PageMapCityInfo.Row = index_r + 1;
        
        PageMapCityInfo.SpriteName = maTile[index_c, index_r].SpriteName;
        gm.MoveToPage("PageMapCityInfo");
        
    }






    public override void willAppear()
    {
        updatePage();
    }

    public override void appear()
    {
        StatusData.IsTryPostTrue("PageMap");

        // The map sound plays only when the map_sound_time timer reads 0. It then writes "30"
        // under that key, so later visits skip the sound while the timer reads nonzero.
        if (HeroData.select_time("map_sound_time", true, false) == 0)
        {
            HeroData.update("map_sound_time", "30", false);
            SoundManager.Play("Map_View");
        }

        // Highlights a requested tile given in 1-based form, clamped into the grid. For example,
        // GoCol 6 becomes 4, which is array column 3. Both values must be nonzero to apply, and
        // both are cleared afterwards.
        if (GoCol != 0 && GoRow != 0)
        {
            if (GoCol < 1)
            {
                GoCol = 1;
            }
            else if (GoCol > COL_MAX)
            {
                GoCol = COL_MAX;
            }

            if (GoRow < 1)
            {
                GoRow = 1;
            }
            else if (GoRow > ROW_MAX)
            {
                GoRow = ROW_MAX;
            }

            Object_SelectGlow.SetActiveRecursively(true);
            Object_SelectGlow.transform.localPosition = maTile[GoCol - 1, GoRow - 1].transform.localPosition;
            GoCol = 0;
            GoRow = 0;
        }

        if (IsPopMoveCity)
        {
            gm.ShowPopUp("PopMoveCity");
            ci = "PopMoveCity";
        }
        else if (AlertString != null)
        {
            gm.ShowAlert(AlertString);
            
            // The sound depends on PageMapAttackBuff's State: cmd_volun plays Assist_View, and any
            // other state plays Attack_View.
            if (GMPage.Get( "PageMapAttackBuff").State.Equals("cmd_volun"))
            {
                SoundManager.Play("Assist_View");
            }
            else
            {
                SoundManager.Play("Attack_View");
            }
        }
        
        // Cleared every time, so a pending alert or move-city popup is shown on one visit only.
        AlertString = null;
        IsPopMoveCity = false;
    }
    
    
    

    public override void PopUp_disappear()
    {
        if (ci.Equals("PopMoveCity"))
        {
            // Resetting the tag keeps later, unrelated popups from triggering another refresh.
            ci = "none";
            updatePage();
        }
    }

    public override void success_Recv_Data()
    {
        if (ci.Equals("request_tile"))
        {
            ci = string.Empty;
            mTileList = Get_Tile_List(SelectContinent, SelectArea);
            updatePage();
        }
    }

    public override void updatePage()
    {
        // The list is flat, with three strings per tile: type, hero ID and relation. Each complete
        // triple fills the next cell, starting with cell 1 at [0,0]. For example, cell 15 goes to
        // row 14/4 = 3 and column 14%4 = 2. A trailing incomplete triple is ignored.
        mTileList = Get_Tile_List(SelectContinent, SelectArea);

        if (mTileList != null)
        {
            int phase = 0;
            int cell = 1;
            int type = 0;
            string heroID = "0";
            int relation=0;

            foreach (string s in mTileList)
            {
                switch ( phase )
                {
                    case 0: type = int.Parse(s); break;
                    case 1: heroID = s; break;
                    case 2: relation = int.Parse(s); break;
                }

                if ( ++phase > 2)
                {
                    int row = (cell - 1) / COL_MAX;
                    int col = (cell - 1) % COL_MAX;
                    
                    maTile[col, row].Continent = SelectContinent;
                    maTile[col, row].Area = SelectArea;
                    maTile[col, row].Type = type;
                    maTile[col, row].HeroID = heroID;        
                    maTile[col, row].Relation = relation;

                    phase = 0;
                    cell++;
                }
            }
            // The highlight is hidden whenever tiles are redrawn. Because willAppear runs
            // updatePage before appear, a GoCol/GoRow jump can still show the highlight again
            // afterwards.
            Object_SelectGlow.SetActiveRecursively(false);
        }
    }

    public static bool Is_Post_Time(bool isForceReset = false)
    {
        // The timer is shared by all areas. When map_tile_time reads 0, or a reset is forced, it
        // writes "10" under that key and drops every cached map_tile entry, so every area is
        // fetched again. It returns true only in that case.
        if (HeroData.select_time("map_tile_time", true, false) == 0 || isForceReset)
        {
            HeroData.update("map_tile_time", "10", false);
            HeroData.delete_group("map_tile");
            return true;
        }

        return false;
    }

    public override void Post_Before_Appear()
    {
        // Applies a pending continent and area jump before the cache is checked, so the request
        // below targets the new area.
        if (GoContinet != 0 && GoArea != 0)
        {
            UpdateNumber(GoContinet, GoArea);
            GoContinet = 0;
            GoArea = 0;
        }

        mTileList = Get_Tile_List(SelectContinent, SelectArea);

        if (mTileList == null || Is_Post_Time() )
        {
            gm.URL(Util.Post(new string[] { "request", Util.SB(new string[] { "mI-", SelectContinent.ToString(), "-", SelectArea.ToString() }) }));
        }
    }
}
