/*
 * Fills a monster detail page from the "monster" table row chosen by the static MonsterID. A
 * caller sets MonsterID before the page appears. willAppear then reads the row's name, portrait
 * file, level, rewards, description and stats, writes them into the portrait and text meshes, and
 * resizes the Scroll component to fit the rendered stat text. Start must have run first, because
 * it caches the Scroll component and the stat text's starting local position, and willAppear uses
 * both. MoveToQuest runs the static MonsterInfo_Delegate when one is set.
 */
using UnityEngine;
using System.Text;

public class PageMonsterInfo : PageManager
{

    #region Members
    public GameObject img_Illustration_Portrate;
    public GameObject m_Monster_Name;
    public GameObject m_Monster_Type;
    public GameObject m_Monster_Level;
    public GameObject m_Monster_kind;
    public GameObject m_Monster_Exp;
    public GameObject m_Monster_Gold;
    public GameObject m_Text_InfoArea;
    public GameObject m_Text_DesCription;

    /// <summary>
    /// Local position of the stat text captured in Start; willAppear restores it so each showing
    /// starts scrolled to the top.
    /// </summary>
    private Vector3 scrollContents_Position;
    private Scroll scroll;
    /// <summary>
    /// Static so it can be set before the page instance is shown; every table lookup on this page
    /// is keyed by it.
    /// </summary>
    public static string MonsterID;
    public delegate void PageMonsterInfo_ConfirmDelegate();
    public static PageMonsterInfo_ConfirmDelegate MonsterInfo_Delegate = null;
    #endregion
    #region Framework Functions
    void Start()
    {
        scrollContents_Position = m_Text_InfoArea.transform.localPosition;
        scroll = GetComponent<Scroll>();

    }
    private void MoveToQuest()
    {

        if (MonsterInfo_Delegate != null)
        {
            MonsterInfo_Delegate();
        }

    }

    public override void willAppear()
    {
        string monsterName = TableData.select("monster", MonsterID, "name");
        // The path is the row's filename with "_info" appended, under the portrait folder, e.g.
        // filename "slime" gives "02_Monster_Portratit/slime_info".
        string filename = "02_Monster_Portratit/" + TableData.select("monster", MonsterID, "filename") + "_info";
        int monsterLevel = TableData.select_int("monster", MonsterID, "level");
        // The custom format groups digits with separators, e.g. 1234567 becomes "1,234,567"; with
        // no 0 placeholder, a value of 0 formats as an empty string.
        string award_exp = string.Format("{0:###,###,###,###,###}", TableData.select_int("monster", MonsterID, "award_exp"));
        string award_gold = string.Format("{0:###,###,###,###,###}", TableData.select_int("monster", MonsterID, "award_gold"));
        string desc = EventManager.Insert_EnterLine(TableData.select("monster", MonsterID, "desc0"),29);

        EventManager.Change_Texture(img_Illustration_Portrate, filename);
        EventManager.Change_TextMesh(m_Monster_Name, monsterName);
        EventManager.Change_TextMesh(m_Monster_Type, "种类 : " + TableData.select("monster", MonsterID, "type"));
        EventManager.Change_TextMesh(m_Monster_Level, "等级 : " + monsterLevel);
        EventManager.Change_TextMesh(m_Monster_kind, "种族 : " + TableData.select("monster", MonsterID, "kind"));
        EventManager.Change_TextMesh(m_Monster_Exp, "狩猎经验值 : " + award_exp);
        EventManager.Change_TextMesh(m_Monster_Gold, "狩猎 金币 : " + award_gold);
        string DisPlayTextList = Display_Monster_InfoTextList(MonsterID);
        EventManager.Change_TextMesh(m_Text_InfoArea, DisPlayTextList);

        EventManager.Change_TextMesh(m_Text_DesCription, desc);

        // The text is measured after it has been set, so the scroll extent matches the new
        // content. Its position is restored before the start position is read, so the scroll
        // origin is the top of the list.
        scroll.m_Scroll_Demention = EventManager.TextMesh_Dimension(m_Text_InfoArea, DisPlayTextList);
        m_Text_InfoArea.transform.localPosition = scrollContents_Position;
        scroll.m_Start_ScrollImg_Position = m_Text_InfoArea.transform.position;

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

    /// <summary>
    /// Builds one "label : value" line for each non-zero stat. Indexes into data pair with the
    /// switch cases below, so a new stat must go at the same position in both places or the labels
    /// shift.
    /// </summary>
    private string Display_Monster_InfoTextList(string MonsterID)
    {
        StringBuilder strBuilder = Util.CleanStrBuilder();

        string[] data = {
            TableData.select("monster", MonsterID, "attack"),
            TableData.select("monster", MonsterID, "defence"),
            TableData.select("monster", MonsterID, "hp"),
            TableData.select("monster", MonsterID, "ice_attack"),
            TableData.select("monster", MonsterID, "ice_defence"),
            TableData.select("monster", MonsterID, "fire_attack"),
            TableData.select("monster", MonsterID, "fire_defence"),
            TableData.select("monster", MonsterID, "poison_attack"),
            TableData.select("monster", MonsterID, "poison_defence"),
            TableData.select("monster", MonsterID, "light_attack"),
            TableData.select("monster", MonsterID, "light_defence"),
            TableData.select("monster", MonsterID, "dark_attack"),
            TableData.select("monster", MonsterID, "dark_defence"),
            TableData.select("monster", MonsterID, "heal"),
            TableData.select("monster", MonsterID, "heal_chance"),
            TableData.select("monster", MonsterID, "haste_per"),
            TableData.select("monster", MonsterID, "sleep_per"),
            TableData.select("monster", MonsterID, "freeze_per"),
            TableData.select("monster", MonsterID, "fear_per"),
            TableData.select("monster", MonsterID, "curse_per"),
            TableData.select("monster", MonsterID, "resist_per")
        };

        for (int i = 0; i < data.Length; i++)
        {
            // Only the exact string "0" is skipped; values such as "0.0" or an empty cell are
            // still printed.
            if (data[i].Equals("0"))
            {
                continue;
            }

            string key = null;
            switch (i)
            {
                case 0: key = "攻击力 : "; break;
                case 1: key = "防御力 : "; break;
                case 2: key = "体力 : "; break;
                case 3: key = "冰属性伤害 : "; break;
                case 4: key = "冰属性抗性 : "; break;
                case 5: key = "火属性伤害 : "; break;
                case 6: key = "火属性抗性 : "; break;
                case 7: key = "毒属性伤害 : "; break;
                case 8: key = "毒属性抗性 : "; break;
                case 9: key = "光属性伤害 : "; break;
                case 10: key = "光属性抗性 : "; break;
                case 11: key = "暗属性伤害 : "; break;
                case 12: key = "暗属性抗性 : "; break;
                case 13: key = "治愈能力 : "; break;
                case 14: key = "治疗发生 : "; break;
                case 15: key = "急速 : "; break;
                case 16: key = "沉睡 : "; break;
                case 17: key = "冻结 : "; break;
                case 18: key = "恐惧 : "; break;
                case 19: key = "诅咒 : "; break;
                case 20: key = "状态异常抗性 : "; break;
            }


            
            // AppendLine puts each stat on its own line, which is the layout the stat text mesh is
            // measured against.
            strBuilder.AppendLine(Util.StringBuild(key, data[i]));


        }
        return strBuilder.ToString();
    }
    #endregion
}
