/*
 * Keeps the client's hero, city, quest, mail, shop and map state in static string dictionaries
 * filled from server JSON messages. parse takes one named JsonObject at a time. It routes the
 * object to a PARSE_ method or to the generic helpers parse_arr, parse_arr_join and
 * parse_multi_arr, which map array positions onto slash-separated keys. Every store goes through
 * update or update_list. Under update, keys containing "_time" also get a derived "/recv_date"
 * stamp that select_time later turns into a remaining time. Screens read values back through the
 * select family, optionally falling back to PlayerPrefs, and add_key_group with delete_group track
 * persisted keys so a whole group can be cleared at once.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Net.Json;


using UnityEngine;

public class HeroData
{
    /// <summary>
    /// PARSE_bbI writes this value under "battle_info_update_time". Because that key contains
    /// "_time", update also turns it into a recv_date stamp that select_time can count down.
    /// </summary>
    private static readonly string SYNC_INTERVAL_BATTLE_INFO = "30";

    public static readonly string TEST_MODE;

    public static readonly int MAX_ALLY = 19;
    public static readonly int MAX_BLOCK = 20;
    public static readonly int MAX_ENEMY = 20;
    public static readonly int MAX_BUFF = 20;

    /// <summary>
    /// Passed as the persistence flag to update, update_list, select and delete. Keys written with
    /// it go to PlayerPrefs as well as memory, and reads with it fall back to PlayerPrefs when
    /// memory has no value.
    /// </summary>
    public static readonly bool IS_CHECK_FILE = true;

    /// <summary>
    /// Check_RenewDataPost sets this when it builds a parameter string, and Delete_RenewDataPost
    /// clears it. Delete_RenewDataPost only removes the pending entries while this is true, so the
    /// two calls must come in that order.
    /// </summary>
    public static bool sIs_check_renew = false;

    /// <summary>
    /// Order matters here. PARSE_inEH writes the n-th element of each equipment array to the n-th
    /// name in this table, so position 0 is stored as "gloves/0" or "gloves/1".
    /// </summary>
    public static readonly List<string> EQUIP_NAMES = new List<string>()
    {
        "gloves",
        "helmet",
        "necklace",
        "weapon",
        "armor",
        "cloak",
        "shield",
        "boots",
        "ring"
    };

    /// <summary>
    /// PARSE_cbD indexes this table by position. Element k (counting from 1) of a city record
    /// belongs to the building at index k-1, so element 1 is "hall" and element 10 is "wall".
    /// </summary>
    public static readonly List<string> BUILD_NAMES = new List<string>()
    {
        "hall",
        "farm",
        "holy_tower",
        "wizard_tower",
        "barrack",
        "tent",

        "commander",
        "guard",
        "trap",
        "wall"
    };

    /// <summary>
    /// PARSE_crI walks this table in order, giving three values to each name. It also turns a
    /// 1-based building number from the server into a name here, so "2" resolves to "holy_tower".
    /// </summary>
    public static readonly List<string> RESEARCH_NAMES = new List<string>()
    {
        "farm",
        "holy_tower",
        "army_attack",
        "army_defence",
        "barrack",
        "auction",
    };


    /// <summary>
    /// Main scalar store. Every update lands here as a string, including the derived "/recv_date"
    /// stamps, and select reads from it for any key without "/demon/".
    /// </summary>
    private static Dictionary<string, string> sDic = new Dictionary<string, string>();
    /// <summary>
    /// List store, written by update_list and read by select_list. List keys and scalar keys live
    /// in separate dictionaries, so the same key can hold both a scalar and a list.
    /// </summary>
    private static Dictionary<string, List<string>> sDicList = new Dictionary<string, List<string>>();

    /// <summary>
    /// Demon item stats, written by PARSE_inH under keys containing "/demon/". select reads those
    /// keys from here instead of from the main store.
    /// </summary>
    private static Dictionary<string, string> sItemDemon = new Dictionary<string, string>();
    /// <summary>
    /// Holds one dictionary per group key. Each one contains the member keys plus a
    /// "&lt;group&gt;_isInit" marker that records whether the saved member list was already loaded
    /// from PlayerPrefs.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string>> sDicKeyGroup = new Dictionary<string, Dictionary<string, string>>();


    private static Dictionary<string, TimeSpan> sDicRecvTime = new Dictionary<string, TimeSpan>();

    /// <summary>
    /// boxItem and boxIdx hold the raw "item" and "treasure_idx" values of the most recent message
    /// carrying them. parse overwrites them, and Clear does not reset them.
    /// </summary>
    public static string boxItem = string.Empty;
    public static string boxIdx = string.Empty;

    /// <summary>
    /// Empties every in-memory store, including demon stats and key groups, but leaves PlayerPrefs
    /// untouched. Values saved with IS_CHECK_FILE stay readable through the file fallbacks. The
    /// next add_key_group call for a group reloads its saved member list, because the init marker
    /// is gone.
    /// </summary>
    public static void Clear()
    {
        sDic.Clear();
        sDicList.Clear();

        sDicRecvTime.Clear();
        sItemDemon.Clear();
        sDicKeyGroup.Clear();
    }

    /// <summary>
    /// Drops only the demon item stats. Later select calls on "/demon/" keys return null until
    /// PARSE_inH fills them again.
    /// </summary>
    public static void ClearItemDemon()
    {
        sItemDemon.Clear();
    }

    /// <summary>
    /// Maps grades 1 through 8 to fixed display names. Any other number, including 0 or a negative
    /// value, yields null, so callers must handle a missing name.
    /// </summary>
    public static string ItemGradeName(int grade_num)
    {
        switch (grade_num)
        {
            case 1: return "默默无闻";
            case 2: return "初出茅庐";
            case 3: return "小有名气";
            case 4: return "声名远播";
            case 5: return "名满天下";
            case 6: return "举世无双";
            case 7: return "天神下凡";
            case 8: return "众神之王";
        }

        return null;
    }

    /// <summary>
    /// Checks whether name appears in the list stored under relation + "_list/" + the current hero
    /// name, which parse_parter_info writes for "ally", "enemy" and "block". For relation "ally",
    /// the list read is "ally_list/&lt;hero&gt;". A missing list gives false.
    /// </summary>
    public static bool IsRelation(string relation, string name)
    {
        string hero_name = HeroData.select("name");

        List<string> relation_list = HeroData.select_list(relation + "_list/" + hero_name);
        if (relation_list != null && relation_list.Contains(name) == true)
            return true;

        return false;
    }

    // PARSE ==========================================================================================
    public static int parse(JsonObject pairs)
    {
        if (StatusData.IS_LOGING == true)
            Util.Log(" [ HeroData.update() ] : pairs.Name = '" + pairs.Name + "' ==================================================================");

        switch (pairs.Name)
        {
            case "h1": PARSE_H1(pairs); break;
            case "h2": PARSE_H2(pairs); break;
            case "h4": PARSE_H4(pairs); break;
            case "r1": PARSE_R1(pairs); break;
            case "aL": PARSE_aL(pairs); break;

            case "rank": PARSE_rank(pairs); break;
            case "msI": PARSE_msI(pairs); break;
            case "hR": PARSE_hR(pairs); break;
            case "ebsL": PARSE_ebsL(pairs); break;
            case "ebbL": PARSE_ebbL(pairs); break;
            case "warppay": PARSE_warppay(pairs); break;
            case "bbI": PARSE_bbI(pairs); break;

            // Flat arrays go through parse_arr, which stores element n under the n-th key and
            // ignores extra elements. An "h3" payload of [50, 100, 30] sets hp 50, max_hp 100 and
            // revive_time 30. revive_time also gets a recv_date stamp because its key contains
            // "_time".
            case "stPR": parse_arr(pairs, new string[] { "point_reset_gold", "point_reset_crystal" }); break;

            case "h3": parse_arr(pairs, new string[] { "hp", "max_hp", "revive_time" }); break;
            case "h5": parse_arr(pairs, new string[] { "pre_exp", "next_exp" }); break;
            case "h6": parse_arr(pairs, new string[] { "hp", "recv_hp_time" }); break;
            case "h7": parse_arr(pairs, new string[] { "level", "hp", "max_hp", "exp", "pre_exp", "next_exp", "remain_point" }); break;

            case "e1": parse_arr(pairs, new string[] { "is_review", "is_tutorial" }); break;
            case "r2": parse_arr(pairs, new string[] { "gold", "mana", "crystal", "crystal_reward_time", "crystal_reward_num" }); break;

            // "tI_dumy" only occupies the sixth position, so the later elements line up with their
            // keys.
            case "tI": parse_arr(pairs, new string[] { "heal_cost", "revive_cost", "faith_point", "faith_lv", "hp_gen", "tI_dumy", "revive_time", "quest_reset_num", "quest_reset_time" }); break;
            case "tD": parse_arr(pairs, new string[] { "gold", "faith_lv", "faith_point" }); break;
            case "tDr": parse_arr(pairs, new string[] { "expect_donate_gold", "expect_gen_hp", "expect_undead_attack", "expect_faith_lv" }); break;
            case "rvP": parse_arr(pairs, new string[] { "revive_cost", "revive_cost_crystal" }); break;

            // Stat points use the "/0" suffix, the same slot-0 suffix that PARSE_inEH and
            // PARSE_inH write.
            case "stP": parse_arr(pairs, new string[] { "health/0", "strength/0", "intellect/0", "command/0", "charm/0", "remain_point" }); break;

            case "inCH": parse_arr(pairs, new string[] { "inven/blank_num", "inven/total_num", "sub_hero/blank_num", "sub_hero/total_num" }); break;
            // Per-record arrays: each inner array becomes "sub_hero_stanby/<field>/<record
            // index>". For example, the first record's level lands in "sub_hero_stanby/level/0".
            case "psHM": parse_multi_arr(pairs, "sub_hero_stanby", new string[] { "isJoin", "id", "level", "exp" }); break;
            case "psH": parse_multi_arr(pairs, "sub_hero_join", new string[] { "isLock", "unLockLevel", "id", "level", "exp" }); break;
            // These payloads are flattened with Util.JsonObjToList and replace any earlier list
            // under the same key.
            case "ps": update_list("subhero_list", Util.JsonObjToList(pairs)); break;
            case "psL": update_list("subhero_slot_is_lock", Util.JsonObjToList(pairs)); break;

            // Inventory, equipment and stat messages each have their own positional layout; see
            // the PARSE_in methods.
            case "inEH": PARSE_inEH(pairs); break;
            case "inS": PARSE_inS(pairs); break;
            case "inH": PARSE_inH(pairs); break;

            // The three partner kinds share one parser. The kind string becomes the prefix of the
            // "_names/" and "_list/" keys that IsRelation reads.
            case "mupI": parse_parter_info(pairs, "ally"); break;
            case "mueI": parse_parter_info(pairs, "enemy"); break;
            case "mubI": parse_parter_info(pairs, "block"); break;
            case "mybfI": PARSE_mybfI(pairs); break;

            case "herosummary": PARSE_herosummary(pairs); break;
            case "townsummary": PARSE_townsummary(pairs); break;
            case "armysummary1": PARSE_armysummary1(pairs); break;
            case "armysummary2": PARSE_armysummary2(pairs); break;
            case "armysummary3": PARSE_armysummary3(pairs); break;
            case "aidinfo": PARSE_aidinfo(pairs); break;

            case "mI": PARSE_mI(pairs); break;
            case "mcI": PARSE_mcI(pairs); break;

            // Positional layout: research maxima first, then build maxima, then the two level
            // caps. An array shorter than this key list leaves the remaining keys unchanged.
            case "brmax": parse_arr(pairs, new string[] {
                "research_max/hall", "research_max/holy_tower", "research_max/army_attack", "research_max/army_defence", "research_max/barrack", "research_max/auction",
                "build_max/hall", "build_max/farm", "build_max/holy_tower", "build_max/wizard_tower", "build_max/barrack", "build_max/tent", "build_max/commander", "build_max/guard", "build_max/trap", "build_max/wall",
                "max_level", "max_sub_level"
            }); break;

            // Drop previews replace their whole list on each message rather than merging with the
            // previous one.
            case "qtemp": update_list("drop_item_list", Util.JsonObjToList(pairs)); break;
            case "htemp": update_list("drop_subhero_list", Util.JsonObjToList(pairs)); break;

            case "cbI": PARSE_cbI(pairs); break;
            case "chI": PARSE_chI(pairs); break;
            case "cbD": PARSE_cbD(pairs); break;
            case "crI": PARSE_crI(pairs); break;
            case "caI": PARSE_caI(pairs); break;

            // Quest messages: zone list, possible quests, running quests and per-slot results,
            // each described at its parser.
            case "qtZL": PARSE_qtZL(pairs); break;
            case "qtL": PARSE_qtL(pairs); break;
            case "rqtL": PARSE_rqtL(pairs); break;
            // Same record layout as "rqtL", but the id list goes to "run_city_quest_list". The
            // per-quest entries still share the "run_quest/" prefix.
            case "crqtL": PARSE_rqtL(pairs, "run_city_quest_list"); break;
            case "nqtL": PARSE_nqtL(pairs); break;
            case "nrqtL": PARSE_nrqtL(pairs); break;
            // The five result messages are stored under orders "0" to "4", which keeps each one's
            // monster results apart.
            case "qtrlt1": PARSE_qtrlt("0", pairs); break;
            case "qtrlt2": PARSE_qtrlt("1", pairs); break;
            case "qtrlt3": PARSE_qtrlt("2", pairs); break;
            case "qtrlt4": PARSE_qtrlt("3", pairs); break;
            case "qtrlt5": PARSE_qtrlt("4", pairs); break;
            case "qtsum": PARSE_qtsum(pairs); break;

            // Each shop message is stored under its own prefix, which also names its
            // "_remain_time" scalar.
            case "gsA": PARSE_shop("shop_random_weapon", pairs); break;
            case "gsD": PARSE_shop("shop_random_defence", pairs); break;
            case "sH": PARSE_shop("shop_subhero", pairs); break;
            case "sA": PARSE_shop("shop_weapon", pairs); break;
            case "sD": PARSE_shop("shop_defence", pairs); break;
            case "sG": PARSE_shop("shop_etc", pairs); break;

            case "cityN": PARSE_cityN(pairs); break;

            // Mail messages are saved to PlayerPrefs through IS_CHECK_FILE, so they survive until
            // deleted through their key groups.
            case "mailK": PARSE_mailK(pairs); break;
            case "mailP": PARSE_mailP(pairs); break;
            case "mailT": PARSE_mailT(pairs); break;
            case "mailC": PARSE_mailC(pairs); break;
            case "mailD": PARSE_mailC(pairs, "mail_combat"); break;
            // Raises the saved "modify_mail" flag only when the new-mail count actually changed.
            // select_int treats a missing previous value as 0, so a first count of 0 does not
            // raise the flag.
            case "mailN":
                {
                    int old = select_int("mail_new_num");
                    update("mail_new_num", pairs.GetValue().ToString());
                    if (select_int("mail_new_num") != old)
                        update("modify_mail", "1", IS_CHECK_FILE);
                    break;
                }
            case "mailDel": update_list("delete_mail_list", Util.JsonObjToList(pairs)); break;


            // "iN" marks mail as modified unconditionally and does not read its payload.
            case "iN": update("modify_mail", "1", IS_CHECK_FILE); break;

            case "pginfo": update_list("ally_collect_list", Util.JsonObjToList(pairs)); break;

            case "udinfo": PARSE_udinfo(pairs); break;

            case "tl": PARSE_tl(pairs); break;
            case "muI": PARSE_muI(pairs); break;
            case "cL": PARSE_cL(pairs); break;
            case "nL": PARSE_nL(pairs); break;

            case "ccR": PARSE_ccR(pairs); break;
            case "wr": PARSE_wr(pairs); break;
            case "ppl": PARSE_ppl(pairs); break;
            case "pr": PARSE_pr(pairs); break;
            case "sf": PARSE_sf(pairs); break;

            // "ally_cool_time" contains "_time", so update also stamps it for select_time.
            case "at": update("ally_cool_time", pairs.GetValue().ToString()); break;
            case "se": update_list("shop_event_list", Util.JsonObjToList(pairs)); break;
            case "tt":
                string tutorial = pairs.GetValue().ToString();
                update("tutorial", tutorial); break;

            // Adds the incoming count to the running "chat_num" and raises "new_chat_num". A count
            // of 0 or less changes nothing. For example, a stored 4 plus a message of 3 gives "7".
            case "cN":
                int msg_num = int.Parse(pairs.GetValue().ToString());
                if (msg_num > 0)
                {
                    int total_msg_num = select_int("chat_num") + msg_num;
                    update("chat_num", total_msg_num.ToString());
                    update("new_chat_num", "1");
                }
                break;

            // The payload is a list of named values. Only "state" and "msg" are copied, and they
            // go straight into PlayerPrefs rather than the in-memory stores.
            case "ret":
                {
                    var jevList = (List<JsonObject>)pairs.GetValue();
                    foreach (var jev in jevList)
                    {
                        switch (jev.Name)
                        {
                            case "state": PlayerPrefs.SetString("reward_state", jev.GetValue().ToString()); break;
                            case "msg": PlayerPrefs.SetString("reward_msg", jev.GetValue().ToString()); break;
                        }
                    }
                    break;
                }
            // The treasure index and item are kept in the public static fields, not in the
            // dictionaries.
            case "treasure_idx": boxIdx = pairs.GetValue().ToString(); break;
            // These names are consumed without storing anything, so they never reach the default
            // branch.
            case "mana": break;
            case "treasure_rnd": break;
            case "gold": break;
            case "item": boxItem = pairs.GetValue().ToString(); break;
            // Any unknown name is stored as its raw string, so a new scalar message needs no case
            // here. "u" is the one exception: it ends the dispatch by returning its integer value.
            default:
                if (pairs.Name.Equals("u"))
                    return int.Parse(pairs.GetValue().ToString());
                else
                    update(pairs.Name, pairs.GetValue().ToString());
                break;
        }

        return -1;
    }

    /// <summary>
    /// Registers key as a member of group_key, so delete_group can later remove it from memory and
    /// PlayerPrefs. The member list is persisted in PlayerPrefs under group_key as a "/"-joined
    /// string.
    /// </summary>
    public static void add_key_group(string group_key, string key)
    {
        Dictionary<string, string> group = null;
        sDicKeyGroup.TryGetValue(group_key, out group);
        if (group == null)
        {
            group = new Dictionary<string, string>();
            sDicKeyGroup.Add(group_key, group);
        }

        // 최초에 데이터 싱크를 맞춰 줌.
        string isInit = null;
        // On the first call for a group after Clear or start-up, the saved member list is merged
        // in, so the rewrite below keeps keys from earlier sessions. The "_isInit" entry prevents
        // loading the list twice.
        group.TryGetValue(group_key + "_isInit", out isInit);
        if (isInit == null)
        {
            group.Add(group_key + "_isInit", "init");
            List<string> file_key_list = Util.Explude(PlayerPrefs.GetString(group_key), "/");
            if (file_key_list != null)
            {
                foreach (string item_id in file_key_list)
                {
                    if (!group.ContainsKey(item_id))
                    {
                        group.Add(item_id, "1");
                    }
                }
            }
        }

        // 그룹에 새로 추가되었을 경우에만 씀.
        if (Util.DicAdd(group, key, "1"))
        {
            // The rewrite saves every key in the group joined with "/", including the "_isInit"
            // marker itself. It runs only when Util.DicAdd returns true.
            List<string> file_key_list = new List<string>();
            foreach (string item_id in group.Keys)
            {
                file_key_list.Add(item_id);
            }

            PlayerPrefs.SetString(group_key, Util.Implude(file_key_list, "/"));
        }
    }
    /// <summary>
    /// Deletes every member key from the in-memory stores and from PlayerPrefs, then resets the
    /// group to hold only its "_isInit" marker so add_key_group won't reload the deleted list.
    /// Finally it removes the saved member list. If the group was never loaded in memory, only the
    /// saved member list is deleted and the member keys stay in PlayerPrefs.
    /// </summary>
    public static void delete_group(string group_key)
    {
        Dictionary<string, string> group = null;
        sDicKeyGroup.TryGetValue(group_key, out group);

        if (group != null)
        {
            foreach (string key in group.Keys)
            {
                delete(key);
                PlayerPrefs.DeleteKey(key);
            }
            group.Clear();
            group.Add(group_key + "_isInit", "init");
        }

        PlayerPrefs.DeleteKey(group_key);
    }

    /// <summary>
    /// Tests presence, not content. Any stored string, including "0", gives true; only a missing
    /// value gives false.
    /// </summary>
    public static bool select_bool(string key, bool is_from_file = false)
    {
        string str = select(key, is_from_file);
        if (str == null)
            return false;
        return true;
    }

    /// <summary>
    /// Null or empty gives 0. Any other text goes through int.Parse, which throws on text such as
    /// "1.5" or on values beyond the int range.
    /// </summary>
    public static int select_int(string key, bool is_from_file = false)
    {
        string str = select(key, is_from_file);
        if (!string.IsNullOrEmpty(str))
            return int.Parse(str);
        return 0;
    }

    /// <summary>
    /// Same rule as select_int, but with the 64-bit range.
    /// </summary>
    public static long select_long(string key, bool is_from_file = false)
    {
        string str = select(key, is_from_file);
        if (!string.IsNullOrEmpty(str))
            return long.Parse(str);
        return 0;
    }

    /// <summary>
    /// Parses with the invariant culture, so "1.5" reads as 1.5 whatever the device locale. Null or
    /// empty gives 0.
    /// </summary>
    public static float select_float(string key, bool is_from_file = false)
    {
        string str = select(key, is_from_file);
        if (!string.IsNullOrEmpty(str))
            return float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
        return 0;
    }

    /// <summary>
    /// Keys containing "/demon/" are looked up in the demon store and all others in the main store.
    /// With is_from_file, the PlayerPrefs value is used only when memory has nothing. It is not
    /// copied back into memory, so each such read goes to PlayerPrefs again.
    /// </summary>
    public static string select(string key, bool is_from_file = false)
    {
        string value = null;

        Dictionary<string, string> use_dic = null;
        if (key.Contains("/demon/") == true)
            use_dic = sItemDemon;
        else
            use_dic = sDic;

        use_dic.TryGetValue(key, out value);
        if (value == null && is_from_file == true)
            value = PlayerPrefs.GetString(key);

        if (StatusData.IS_LOGING == true)
        {
            if (value != null) Util.Log(" [ HeroData.select() ] : " + key + " == " + value);
            else Util.Log(" [ HeroData.select() ] : " + key + " == [ NULL ]");
        }

        return value;
    }

    /// <summary>
    /// Turns the "/recv_date" stamp from update_recv_date into a remaining time: the stored stamp
    /// minus Util.TimeStamp(0). A stored 1030 with a current 1010 gives 20. With is_force_zero, an
    /// expired entry returns 0 instead of a negative value. A missing stamp always returns 0.
    /// </summary>
    public static float select_time(string key, bool is_force_zero = true, bool is_from_file = false)
    {
        string save_key = key + "/recv_date";
        string value = select(save_key, is_from_file);
        if (string.IsNullOrEmpty(value) == true)
        {
            if (is_from_file == true)
            {
                value = PlayerPrefs.GetString(save_key);
                if (string.IsNullOrEmpty(value) == true)
                    return 0.0f;
            }
            else
                return 0.0f;
        }

        // long.Parse throws if the stored stamp is not numeric. The long difference is returned as
        // a float.
        long time = long.Parse(value);
        long now_time = Util.TimeStamp(0);
        long diff_time = time - now_time;

        if (is_force_zero == true && diff_time <= 0)
            diff_time = 0;

        return diff_time;
    }

    /// <summary>
    /// A list found only in PlayerPrefs is split on "/" by Util.Explude and is not cached in the
    /// list store, so every such read parses the saved string again.
    /// </summary>
    public static List<string> select_list(string key, bool is_from_file = false)
    {
        List<string> list = null;
        sDicList.TryGetValue(key, out list);

        if (list == null && is_from_file == true)
        {
            list = Util.Explude(PlayerPrefs.GetString(key), "/");

            if (StatusData.IS_LOGING == true && list != null)
                Util.Log(" [ HeroData.select_list() ] : " + key + " [ From FILE ]");
        }

        if (StatusData.IS_LOGING == true)
        {
            if (list != null) Util.Log(" [ HeroData.select_list() ] : " + key + " == " + Util.ListToString<string>(list));
            else Util.Log(" [ HeroData.select_list() ] : " + key + " == [ NULL ]");
        }

        return list;
    }

    /// <summary>
    /// Writes to memory and, with is_save_file, to PlayerPrefs. Every write follows two side rules.
    /// A key containing "_time" also gets a "/recv_date" stamp, so its value must be an integer or
    /// int.Parse throws. Writing "level" also writes "&lt;name&gt;/level" for the current hero
    /// name, or "/level" if no name is stored yet.
    /// </summary>
    public static void update(string key, string new_value, bool is_save_file = false)
    {
        Util.DicAdd(sDic, key, new_value);
        if (is_save_file == true)
            PlayerPrefs.SetString(key, new_value);

        if (key.Contains("_time") == true)
            update_recv_date(key, new_value, is_save_file);

        if (StatusData.IS_LOGING == true)
            Util.Log(" [ HeroData.update() ] : " + key + " == " + new_value);

        // The mirrored key is "<name>/level", which does not equal "level", so the nested update
        // call does not mirror again.
        if (key.Equals("level") == true)
            update(HeroData.select("name") + "/level", new_value);
    }

    /// <summary>
    /// Stores Util.TimeStamp of the received number under key + "/recv_date", for select_time to
    /// subtract from later. The is_from_file flag decides whether this stamp is also saved to
    /// PlayerPrefs. A time of "0" stores Util.TimeStamp(0), the same base select_time subtracts.
    /// </summary>
    public static void update_recv_date(string key, string time, bool is_from_file = false)
    {
        string save_key = key + "/recv_date";
        string time_stamp = Util.TimeStamp(int.Parse(time)).ToString();

        Util.DicAdd(sDic, save_key, time_stamp);

        if (is_from_file == true)
            PlayerPrefs.SetString(save_key, time_stamp);
    }

    /// <summary>
    /// Replaces the list under key. With is_save_file, it is also saved to PlayerPrefs joined by
    /// "/", the form select_list splits again. Lists are never stamped, even when the key contains
    /// "_time".
    /// </summary>
    public static void update_list(string key, List<string> new_list, bool is_save_file = false)
    {
        Util.DicAdd(sDicList, key, new_list);
        if (is_save_file == true)
            PlayerPrefs.SetString(key, Util.Implude(new_list, "/"));


        if (StatusData.IS_LOGING == true)
            Util.Log(" [ HeroData.update_list() ] : " + key + " == " + Util.ListToString<string>(new_list));
    }

    /// <summary>
    /// Removes key from the main scalar and list stores. With is_delete_file, it also deletes the
    /// key and its "/recv_date" key from PlayerPrefs. Demon keys live in the separate demon store
    /// and are not touched here.
    /// </summary>
    public static void delete(string key, bool is_delete_file = false)
    {
        sDic.Remove(key);
        sDicList.Remove(key);

        string time_key = key + "/recv_date";
        sDicRecvTime.Remove(time_key);

        if (is_delete_file == true)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.DeleteKey(time_key);
        }

        if (StatusData.IS_LOGING == true)
            Util.Log(" [ HeroData.delete() ] : " + key);
    }

    /// <summary>
    /// Collects the three pending deletion entries, reading memory first and PlayerPrefs second. If
    /// any is non-empty, it sets sIs_check_renew and returns the three joined with "/" in mail,
    /// ally buff, battle log order, with each missing part as "0". Only a mail entry "12" gives
    /// "12/0/0". If all are empty, it returns null and leaves the flag alone.
    /// </summary>
    public static string Check_RenewDataPost()
    {
        string modify_mail_deleted = select("delete_mail_list", IS_CHECK_FILE);
        string modify_Ally_Buff_deleted = select("delete_Ally_Buff", IS_CHECK_FILE);
        string modify_Battle_Log_deleted = select("delete_Battle_Log", IS_CHECK_FILE);

        if (!string.IsNullOrEmpty(modify_mail_deleted) || !string.IsNullOrEmpty(modify_Ally_Buff_deleted) || !string.IsNullOrEmpty(modify_Battle_Log_deleted))
        {
            sIs_check_renew = true;

            if (string.IsNullOrEmpty(modify_mail_deleted)) modify_mail_deleted = "0";
            if (string.IsNullOrEmpty(modify_Ally_Buff_deleted)) modify_Ally_Buff_deleted = "0";
            if (string.IsNullOrEmpty(modify_Battle_Log_deleted)) modify_Battle_Log_deleted = "0";

            StringBuilder Paramiters = Util.CleanStrBuilder();
            Paramiters.Append(modify_mail_deleted);
            Paramiters.Append("/");
            Paramiters.Append(modify_Ally_Buff_deleted);
            Paramiters.Append("/");
            Paramiters.Append(modify_Battle_Log_deleted);
            return Paramiters.ToString();
        }

        return null;
    }

    /// <summary>
    /// Call this after the string from Check_RenewDataPost has been used. It deletes the three
    /// entries from memory and PlayerPrefs only if that check set the flag since the last call, so
    /// an extra call does nothing.
    /// </summary>
    public static void Delete_RenewDataPost()
    {
        if (sIs_check_renew == true)
        {
            sIs_check_renew = false;
            HeroData.delete("delete_mail_list", IS_CHECK_FILE);
            HeroData.delete("delete_Ally_Buff", IS_CHECK_FILE);
            HeroData.delete("delete_Battle_Log", IS_CHECK_FILE);
        }
    }

    /// <summary>
    /// Splits a "/"-separated flag string. The first part marks mail as modified when it is
    /// anything but "0"; the next two parts count only when exactly "1". Each check is skipped when
    /// the string has too few parts, so "3" alone affects only mail.
    /// </summary>
    public static void PARSE_iN(JsonObject pairs)
    {
        List<string> modify_list = Util.Explude(pairs.GetValue().ToString(), "/");
        if (modify_list == null) return;

        if (modify_list.Count < 1) return;//메일
        if (!modify_list[0].Equals("0"))
            update("modify_mail", "1", IS_CHECK_FILE);

        if (modify_list.Count < 2) return;//동맹버프
        if (modify_list[1].Equals("1"))
            update("modify_Ally_Buff", "1", IS_CHECK_FILE);

        if (modify_list.Count < 3) return;//전투로그
        if (modify_list[2].Equals("1"))
            update("modify_Battle_Log", "1", IS_CHECK_FILE);
    }

    public static void PARSE_ccR(JsonObject pairs)
    {
    }

    /// <summary>
    /// Positions 0, 1 and 3 to 8 form "week_list". Position 2 is the remaining time, stamped for
    /// select_time. Positions 9 and 10 are reward lists, and position 11 is the reward remaining
    /// time. Later positions are ignored. The list is written after the loop, so even an empty
    /// message replaces it.
    /// </summary>
    public static void PARSE_wr(JsonObject pairs)
    {
        int idx = 0;
        List<string> week_list = new List<string>();
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            if (idx == 2)
            {
                update("week_remain_time", temp.ToString());
            }
            else if (idx < 9)
            {
                week_list.Add(temp.ToString());
            }
            else if (idx == 9)
            {
                update_list("week_reward_1", Util.JsonObjToList(temp));
            }
            else if (idx == 10)
            {
                update_list("week_reward_2", Util.JsonObjToList(temp));
            }
            else if (idx == 11)
            {
                update("week_reward_remain_time", temp.ToString());
            }

            idx++;
        }

        update_list("week_list", week_list);
    }

    /// <summary>
    /// Fixed layout: positions 0 to 7 are lists under "pd_" keys, and positions 8 and 9 are
    /// unwrapped message strings. Any later position is ignored.
    /// </summary>
    public static void PARSE_ppl(JsonObject pairs)
    {
        int idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: update_list("pd_is_event", Util.JsonObjToList(temp)); break;
                case 1: update_list("pd_crystal", Util.JsonObjToList(temp)); break;
                case 2: update_list("pd_ally_buff", Util.JsonObjToList(temp)); break;
                case 3: update_list("pd_gold", Util.JsonObjToList(temp)); break;
                case 4: update_list("pd_mana", Util.JsonObjToList(temp)); break;
                case 5: update_list("pd_peace", Util.JsonObjToList(temp)); break;
                case 6: update_list("pd_temple", Util.JsonObjToList(temp)); break;
                case 7: update_list("pd_item", Util.JsonObjToList(temp)); break;
                case 8: update("pd_message", temp.GetValue().ToString()); break;
                case 9: update("pd_message2", temp.GetValue().ToString()); break;
            }
            idx++;
        }
    }

    /// <summary>
    /// Each entry is an [id, value] pair stored as "pr/&lt;id&gt;". Extra fields in an entry are
    /// skipped.
    /// </summary>
    public static void PARSE_pr(JsonObject pairs)
    {
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            int key_idx = 0;

            string id = null;
            string rnd = null;
            foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
            {
                switch (key_idx)
                {
                    case 0: id = temp2.GetValue().ToString(); break;
                    case 1: rnd = temp2.GetValue().ToString(); break;
                }
                key_idx++;
            }
            update("pr/" + id, rnd);
        }
    }

    /// <summary>
    /// Six positional values become "shop_free/&lt;kind&gt;" keys, from sub heroes at position 0 to
    /// "etc" at position 5.
    /// </summary>
    public static void PARSE_sf(JsonObject pairs)
    {
        int key_idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            string key = null;
            string value = null;
            switch (key_idx)
            {
                case 0: key = "sub_hero"; value = temp.GetValue().ToString(); break;
                case 1: key = "weapon"; value = temp.GetValue().ToString(); break;
                case 2: key = "shield"; value = temp.GetValue().ToString(); break;
                case 3: key = "r_weapon"; value = temp.GetValue().ToString(); break;
                case 4: key = "r_shield"; value = temp.GetValue().ToString(); break;
                case 5: key = "etc"; value = temp.GetValue().ToString(); break;
            }
            key_idx++;
            update("shop_free/" + key, value);
        }
    }

    /// <summary>
    /// Keeps only one notice persisted. The previous id's notice list is deleted from memory and
    /// PlayerPrefs before the new list and id are saved. Position 0 is the id and positions 1 to 3
    /// are the notice fields. A message with no id changes nothing.
    /// </summary>
    public static void PARSE_nL(JsonObject pairs)
    {
        int key_idx = 0;
        List<string> temp_list = new List<string>();

        string id = null;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: id = temp.ToString(); break;
                case 1: temp_list.Add(temp.GetValue().ToString()); break;
                case 2: temp_list.Add(temp.GetValue().ToString()); break;
                case 3: temp_list.Add(temp.GetValue().ToString()); break;
            }
            key_idx++;
        }

        if (id != null)
        {
            string old_last_notice_id = select("last_notice_id", true);
            if (string.IsNullOrEmpty(old_last_notice_id) == false)
                delete("notice_list/" + old_last_notice_id, true);
            update_list("notice_list/" + id, temp_list, true);
            update("last_notice_id", id, true);
        }
    }

    /// <summary>
    /// Chat arrives flattened in groups of five: id, two fields, a time and a message id. Each
    /// group yields "chat_time/&lt;id&gt;" and "chat_list/&lt;id&gt;"; the list holds the two
    /// fields and the message id. A trailing group shorter than five stores its time but no list.
    /// </summary>
    public static void PARSE_cL(JsonObject pairs)
    {
        int key_idx = 0;
        List<string> temp_list = new List<string>();

        string id = null;
        int id_idx = 0;
        int last_chat_id = select_int("last_chat_id", true);
        int temp_chat_id = 0;

        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0:
                    id = temp.ToString();
                    id_idx = int.Parse(id);
                    if (id_idx > temp_chat_id)
                        temp_chat_id = id_idx;
                    break;
                case 1: temp_list.Add(temp.GetValue().ToString()); break;
                case 2: temp_list.Add(temp.GetValue().ToString()); break;
                case 3:
                    // The leading minus makes the value negative before update's "_time" rule
                    // passes it to Util.TimeStamp. A time of 45 is stored as "-45".
                    string time_stamp = "-" + temp.ToString();
                    update("chat_time/" + id, time_stamp);
                    break;
                case 4:
                    temp_list.Add(temp.ToString()); // message_id
                    update_list("chat_list/" + id, temp_list);
                    break;
            }

            key_idx++;

            if (key_idx > 4)
            {
                key_idx = 0;
                temp_list = new List<string>();
            }
        }

        // Written only when some id greater than 0 was seen. The value is the largest id in this
        // message.
        if (temp_chat_id != 0)
            update("last_chat_id", temp_chat_id.ToString(), true);
    }

    /// <summary>
    /// Five counts fill "mail_num/0", 1, 2, 4 and 5 in that order, skipping 3, and are saved to
    /// PlayerPrefs. Each is then added to the matching "mail_list/&lt;type&gt;" group, so
    /// delete_group on that group also clears its count.
    /// </summary>
    public static void PARSE_mailK(JsonObject pairs)
    {
        int idx = 0;
        foreach (JsonObject obj in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: update("mail_num/0", obj.ToString(), IS_CHECK_FILE); break;
                case 1: update("mail_num/1", obj.ToString(), IS_CHECK_FILE); break;
                case 2: update("mail_num/2", obj.ToString(), IS_CHECK_FILE); break;
                case 3: update("mail_num/4", obj.ToString(), IS_CHECK_FILE); break;
                case 4: update("mail_num/5", obj.ToString(), IS_CHECK_FILE); break;
            }
            idx++;
        }

        add_key_group("mail_list/0", "mail_num/0");
        add_key_group("mail_list/1", "mail_num/1");
        add_key_group("mail_list/2", "mail_num/2");
        add_key_group("mail_list/4", "mail_num/4");
        add_key_group("mail_list/5", "mail_num/5");
    }

    /// <summary>
    /// Position 0 is the index used in both keys. Positions 1 to 5 go to "hero_summary_list_2/",
    /// with 3 and 5 unwrapped through GetValue. Position 6 is a nested list of city records with
    /// seven fields each. In every record the first field is dropped, the second is unwrapped and
    /// the other five are kept raw, so each record adds six entries.
    /// </summary>
    public static void PARSE_muI(JsonObject pairs)
    {
        int key_idx = 0;
        string idx = string.Empty;
        List<string> hero_city_list = new List<string>();
        List<string> hero_summary_list = new List<string>();
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: idx = temp.GetValue().ToString(); break;
                case 1: hero_summary_list.Add(temp.ToString()); break;
                case 2: hero_summary_list.Add(temp.ToString()); break;
                case 3: hero_summary_list.Add(temp.GetValue().ToString()); break;
                case 4: hero_summary_list.Add(temp.ToString()); break;
                case 5: hero_summary_list.Add(temp.GetValue().ToString()); break;
                case 6:

                    int hero_city_idx = 0;
                    foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                    {
                        switch (hero_city_idx)
                        {
                            case 0:
                                break;
                            case 1:
                                hero_city_list.Add(temp2.GetValue().ToString());
                                break;
                            default:
                                hero_city_list.Add(temp2.ToString());
                                break;
                        }

                        hero_city_idx++;
                        if (hero_city_idx > 6)
                            hero_city_idx = 0;
                    }
                    break;
            }
            key_idx++;
        }
        update_list("hero_city_list/" + idx, hero_city_list);
        update_list("hero_summary_list_2/" + idx, hero_summary_list);

    }

    /// <summary>
    /// Writes the same "hero_city_list/&lt;index&gt;" key as PARSE_muI. It replaces that content
    /// with every element after the index, all unwrapped with GetValue.
    /// </summary>
    public static void PARSE_tl(JsonObject pairs)
    {
        int key_idx = 0;
        string idx = string.Empty;
        List<string> player_list = new List<string>();
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: idx = temp.GetValue().ToString(); break;
                default: player_list.Add(temp.GetValue().ToString()); break;
            }
            key_idx++;
        }
        update_list("hero_city_list/" + idx, player_list);
    }

    /// <summary>
    /// Position 0 is a nested list whose first element gives the index and whose remaining elements
    /// form the summary. Positions 1 and 2 are inventory lists stored under that index, so the
    /// index must arrive first.
    /// </summary>
    public static void PARSE_udinfo(JsonObject pairs)
    {
        int key_idx = 0;
        string idx = string.Empty;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0:
                    {
                        int idx_idx = 0;
                        List<string> user_list = new List<string>();
                        foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                        {
                            switch (idx_idx)
                            {
                                case 0: idx = temp2.GetValue().ToString(); break;
                                default: user_list.Add(temp2.ToString()); break;
                            }
                            idx_idx++;
                        }
                        update_list("hero_summary_list/" + idx, user_list);
                        break;
                    }
                case 1: update_list("hero_inventory_0_list/" + idx, Util.JsonObjToList(temp)); break;
                case 2: update_list("hero_inventory_1_list/" + idx, Util.JsonObjToList(temp)); break;
            }
            key_idx++;
        }
    }

    /// <summary>
    /// Flattened (key, content) pairs: each content is stored as "&lt;prefix&gt;/&lt;key&gt;" and
    /// saved to PlayerPrefs. "mailC" uses the default prefix and "mailD" passes "mail_combat". An
    /// odd element count leaves the last key without content.
    /// </summary>
    public static void PARSE_mailC(JsonObject pairs, string prefix = "mail_content")
    {
        int key_idx = 0;
        string key = null;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: key = temp.ToString(); break;
                case 1: update(prefix + "/" + key, temp.GetValue().ToString(), IS_CHECK_FILE); break;
            }
            key_idx++;

            if (key_idx > 1)
                key_idx = 0;
        }
    }

    /// <summary>
    /// Summaries come in groups of eleven: a key and ten fields. Each complete group is saved as
    /// "mail_summary/&lt;key&gt;". A trailing group of fewer than eleven elements is dropped.
    /// </summary>
    public static void PARSE_mailT(JsonObject pairs)
    {
        int key_idx = 0;
        string key = null;
        List<string> mail_summary = new List<string>();
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: key = temp.ToString(); break;
                default: mail_summary.Add(temp.GetValue().ToString()); break;
            }
            key_idx++;

            if (key_idx > 10)
            {
                key_idx = 0;
                string group_key = "mail_summary/" + key;
                update_list(group_key, mail_summary, IS_CHECK_FILE);
                mail_summary = new List<string>();
            }
        }
    }

    /// <summary>
    /// Reads one page as [type, max page, page, mail list]. The list goes under
    /// "mail_list/&lt;type&gt;/&lt;page&gt;" and the max page under
    /// "mail_list_max_page/&lt;type&gt;", both saved and both registered in the
    /// "mail_list/&lt;type&gt;" group. It returns after the fourth element, so anything later is
    /// ignored.
    /// </summary>
    public static void PARSE_mailP(JsonObject pairs)
    {
        int key_idx = 0;
        string mail_type = null;
        string mail_max_page_num = null;
        string page_num = null;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: mail_type = temp.ToString(); break;
                case 1: mail_max_page_num = temp.ToString(); break;
                case 2: page_num = temp.ToString(); break;
                case 3:
                    string group_key = "mail_list/" + mail_type + "/" + page_num;
                    string max_page_num = "mail_list_max_page/" + mail_type;
                    List<string> mail_list = Util.JsonObjToList(temp);

                    update_list(group_key, mail_list, IS_CHECK_FILE);
                    update(max_page_num, mail_max_page_num, IS_CHECK_FILE);

                    add_key_group("mail_list/" + mail_type, group_key);
                    add_key_group("mail_list/" + mail_type, max_page_num);
                    return;
            }
            key_idx++;
        }
    }

    /// <summary>
    /// Flattened (city, cost) pairs become "city/renameCost/&lt;city&gt;".
    /// </summary>
    public static void PARSE_cityN(JsonObject pairs)
    {
        int key_idx = 0;
        string key = null;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: key = temp.ToString(); break;
                case 1: update("city/renameCost/" + key, temp.ToString()); break;
            }

            key_idx++;
            if (key_idx > 1)
                key_idx = 0;
        }
    }

    /// <summary>
    /// Position 0 is the shop's remaining time, stamped through update's "_time" rule. Every later
    /// element joins the item list stored under the shop key itself.
    /// </summary>
    public static void PARSE_shop(string key, JsonObject pairs)
    {
        int idx = 0;
        List<string> temp_list = new List<string>();
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: update(key + "_remain_time", temp.ToString()); break;
                default: temp_list.Add(temp.ToString()); break;
            }

            idx++;
        }

        update_list(key, temp_list);
    }

    /// <summary>
    /// Fixed layout of the quest summary. Position 5 has no case and is skipped. Positions 8 and 10
    /// are times and also get recv_date stamps.
    /// </summary>
    public static void PARSE_qtsum(JsonObject pairs)
    {
        int idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: update("is_complete_quest", temp.ToString()); break;
                case 1: update("quest_reward_exp", temp.ToString()); break;
                case 2: update("quest_reward_gold", temp.ToString()); break;
                case 3: update("quest_reward_mana", temp.ToString()); break;
                case 4: update("quest_reward_point", temp.ToString()); break;
                case 6: update_list("quest_reward_item", Util.JsonObjToList(temp)); break;
                case 7: update_list("quest_reward_buffs", Util.JsonObjToList(temp)); break;
                case 8: update("revive_time", temp.ToString()); break;
                case 9: update_list("quest_reward_sub_heroes", Util.JsonObjToList(temp)); break;

                case 10: update("recv_hp_time", temp.ToString()); break;
                case 11: update("gen_hp", temp.ToString()); break;
            }
            idx++;
        }
    }
    /// <summary>
    /// Position 0 is the success flag and position 1 is an array of the hero's state after the
    /// fight. Every later element is a monster result, stored as
    /// "&lt;order&gt;/result_mob/&lt;n&gt;" from n = 0, but only when the flag is 1. Position 1
    /// writes "level" through update, so the "&lt;name&gt;/level" mirror is refreshed too.
    /// </summary>
    public static void PARSE_qtrlt(string order, JsonObject pairs)
    {
        int key_idx = 0;
        int is_success = 0;
        int result_mob_cnt = 0;


        // Captured before position 1 overwrites "is_Level_Up", so the check after the loop sees
        // the value left by earlier messages, not this one.
        string Last_ISLevel_Up = select("is_Level_Up");

        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: is_success = int.Parse(temp.ToString()); break;
                case 1:
                    parse_arr(temp, new string[] {
                        "level", 	"is_Level_Up",	"hp_dumy", 	"max_hp_dtmy",
                        "exp_dumy", "remain_point", "gold",   "mana", "crystal", "recv_hp",
                        "take_damage", "panic_kind", "is_curse", "fear_damage", "freeze_damage", "add_damage",	"light_damage",
                        "poision_damage", "dark_damage", "fire_damage", "ice_damage" }); break;

                default:
                    if (is_success == 1)
                    {
                        update_list(order + "/result_mob/" + result_mob_cnt.ToString(), Util.JsonObjToList(temp));
                        result_mob_cnt++;
                    }
                    break;
            }
            key_idx++;
        }

        // When that earlier value was 1, "is_Level_Up" is set back to "1" even if this result
        // reported otherwise, and StatusData is asked to post the quest zone request. int.Parse
        // throws if the stored value is not an integer.
        if (Last_ISLevel_Up != null && int.Parse(Last_ISLevel_Up) == 1)
        {
            update("is_Level_Up", "1");
            //레벨업했을경우 퀘스트리스트 요청하여 퀘스트리스트를 초기화하여 에러현상을 방지함..
            StatusData.IsTryPostTrue("PageQuestZone");
        }
    }

    /// <summary>
    /// Flattens a list of lists into one list of raw strings; [[1,2],[3]] gives 1, 2, 3.
    /// </summary>
    static void PARSE_qtZL(JsonObject pairs)
    {
        List<string> key_list = new List<string>();
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            foreach (JsonObject key in (List<JsonObject>)temp.GetValue())
            {
                key_list.Add(key.ToString());
            }
        }

        update_list("quest_zone_list", key_list);
    }

    /// <summary>
    /// Records of five elements: an id and four fields. Each complete record goes to
    /// "run_quest/&lt;id&gt;", and its id joins the list under run_quest_list_key, which is
    /// replaced as a whole. A trailing partial record is dropped.
    /// </summary>
    static void PARSE_rqtL(JsonObject pairs, string run_quest_list_key = "run_quest_list")
    {
        List<string> del_list = new List<string>();
        List<string> temp = new List<string>();
        int key_idx = 0;
        string key = null;

        foreach (JsonObject json_temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: key = json_temp.ToString(); break;
                default: temp.Add(json_temp.ToString()); break;
            }

            // The pre-increment means the check runs after the fifth element of each record is
            // handled.
            if (++key_idx == 5)
            {
                key_idx = 0;
                del_list.Add(key);

                update_list("run_quest/" + key, temp);
                temp = new List<string>();
            }
        }

        update_list(run_quest_list_key, del_list);
    }

    /// <summary>
    /// Handles one running quest given as [id, fields...]. A non-empty payload stores the quest and
    /// appends its id to "run_quest_list" if absent. An empty payload removes the quest whose id
    /// was sent in the last request's "qid", read through StatusData.LastPost.
    /// </summary>
    static void PARSE_nrqtL(JsonObject pairs)
    {
        List<string> temp = new List<string>();
        int idx = 0;
        string id = null;
        bool is_need_update = false;

        foreach (JsonObject temp2 in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: id = temp2.ToString(); break;
                default: temp.Add(temp2.ToString()); break;
            }
            idx++;
        }

        // select_list returns the stored list itself. Add and Remove below therefore change the
        // stored list in place, and a removal needs no rewrite.
        List<string> run_quest_list = select_list("run_quest_list");
        if (run_quest_list == null)
        {
            run_quest_list = new List<string>();
            is_need_update = true;
        }

        if (idx > 0)
        {
            update_list("run_quest/" + id, temp);

            if (run_quest_list.Contains(id) == false)
            {
                run_quest_list.Add(id);
                is_need_update = true;
            }
        }
        else
        {
            id = StatusData.LastPost("qid");
            delete("run_quest/" + id);
            run_quest_list.Remove(id);
        }

        if (is_need_update == true)
            update_list("run_quest_list", run_quest_list);
    }

    /// <summary>
    /// Merges a payload of [zone id, (quest id, remaining time)...] into
    /// "possible_quest_list/&lt;zone&gt;", keeping existing entries. Ids not yet present are
    /// appended, collected in "new_quest_list", and make "is_have_new_quest" "yes". Every time is
    /// stored as "quest_remain_time/&lt;quest&gt;". With existing [5] and payload [z, 5, 30, 6,
    /// 40], only 6 is added, and both times are stored.
    /// </summary>
    static void PARSE_nqtL(JsonObject pairs)
    {
        string id = null;
        List<string> list = null;
        int idx = 0;
        int time_idx = 0;
        string temp_key = null;
        bool is_need_update = false;
        List<string> new_quest_list = new List<string>();

        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0:
                    id = temp.ToString();
                    list = select_list("possible_quest_list/" + id);
                    if (list == null)
                        list = new List<string>();
                    break;
                default:
                    // time_idx alternates 0 and 1, so the quest id always comes before its time.
                    // temp_key carries the id over to the next element.
                    if (time_idx == 0)
                    {
                        temp_key = temp.ToString();
                        if (list.Contains(temp_key) == false)
                        {
                            is_need_update = true;
                            list.Add(temp_key);
                            new_quest_list.Add(temp_key);
                        }
                    }
                    else
                    {
                        update("quest_remain_time/" + temp_key, temp.ToString());
                    }

                    if (++time_idx == 2)
                    {
                        time_idx = 0;
                    }
                    break;
            }
            idx++;
        }

        if (is_need_update == true)
        {
            update_list("possible_quest_list/" + id, list);
            update("is_have_new_quest", "yes");
            update_list("new_quest_list", new_quest_list);
        }
    }

    /// <summary>
    /// Same pair layout as PARSE_nqtL. It replaces "possible_quest_list/&lt;zone&gt;" with exactly
    /// the ids in this message and flags nothing as new.
    /// </summary>
    static void PARSE_qtL(JsonObject pairs)
    {
        string id = null;
        int idx = 0;
        int time_idx = 0;
        string temp_key = null;
        List<string> list = new List<string>();

        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0:
                    id = temp.ToString();
                    break;
                default:
                    if (time_idx == 0)
                    {
                        temp_key = temp.ToString();
                        list.Add(temp_key);
                    }
                    else
                    {
                        update("quest_remain_time/" + temp_key, temp.ToString());
                    }

                    time_idx++;
                    if (time_idx == 2)
                    {
                        time_idx = 0;
                    }
                    break;
            }
            idx++;
        }

        update_list("possible_quest_list/" + id, list);
    }

    /// <summary>
    /// Each inner array is a player record: [id, total rank, buff pairs, hero id]. The first
    /// record's id becomes the owner name. Later ids are stored as
    /// "&lt;kind&gt;_names/&lt;owner&gt;/&lt;n&gt;" from n = 0 and collected into
    /// "&lt;kind&gt;_list/&lt;owner&gt;", the list IsRelation checks. Rank, buffs and hero id are
    /// stored for every record, the owner's included.
    /// </summary>
    static void parse_parter_info(JsonObject player_list, string kind)
    {
        int list_idx = 0;
        int user_idx = 0;
        string name = null;
        string user_id = null;
        string user_hero_id = null;
        List<string> temp_list = new List<string>();

        foreach (JsonObject temp in (List<JsonObject>)player_list.GetValue())
        {
            user_idx = 0;

            foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
            {
                switch (user_idx)
                {
                    case 0:
                        user_id = temp2.GetValue().ToString();

                        if (list_idx == 0)
                            name = user_id;
                        else
                        {
                            // list_idx - 1 makes the first partner index 0, because record 0 is
                            // the owner.
                            string name_key = kind + "_names/" + name + "/" + (list_idx - 1).ToString();
                            update(name_key, user_id);
                            temp_list.Add(user_id);
                        }
                        break;

                    case 1: update("total_rank/" + user_id, temp2.ToString()); break;
                    case 2:
                        // Buffs alternate id and remaining time, and each pair is stored under the
                        // player's id with a pair index. [7, 120, 9, 60] gives id 7 with time 120
                        // at index 0, and id 9 with time 60 at index 1.
                        int buff_idx = 0;
                        int buff_time_id = 0;
                        List<string> ally_buff_list = new List<string>();
                        foreach (JsonObject temp4 in (List<JsonObject>)temp2.GetValue())
                        {
                            switch (buff_time_id)
                            {
                                case 0:
                                    update("ally_buff/id/" + user_id + "/" + buff_idx.ToString(), temp4.ToString());
                                    ally_buff_list.Add(temp4.ToString());
                                    break;
                                case 1:
                                    update("ally_buff/remain_time/" + user_id + "/" + buff_idx.ToString(), temp4.ToString());
                                    break;
                            }
                            buff_time_id++;
                            if (buff_time_id > 1)
                            {
                                buff_time_id = 0;
                                buff_idx++;
                            }
                        }
                        update_list("ally_buff_list/" + user_id, ally_buff_list);
                        break;

                    // Stored in both directions, so a hero id can be found from a player id and a
                    // player id from a hero id.
                    case 3:
                        user_hero_id = temp2.ToString();
                        update("hero_id/" + user_id, user_hero_id);
                        update("hero_name/" + user_hero_id, user_id);
                        break;
                }

                user_idx++;
            }

            list_idx++;
        }

        // Written once after all records, so an owner with no partners gets an empty list.
        update_list(kind + "_list/" + name, temp_list);
    }

    /// <summary>
    /// Single-record form: element n goes to keys[n]. It stops once the keys run out, and a shorter
    /// array leaves the later keys unchanged.
    /// </summary>
    static void parse_arr(JsonObject list_obj, params string[] keys)
    {
        parse_arr_with_join(list_obj, false, keys);
    }

    /// <summary>
    /// Repeating form: keys cycle, and each round gets a numeric suffix. With keys "buff/id" and
    /// "buff/remain_time", [10, 300, 11, 60] yields "buff/id/0"=10, "buff/remain_time/0"=300,
    /// "buff/id/1"=11 and "buff/remain_time/1"=60.
    /// </summary>
    static void parse_arr_join(JsonObject list_obj, params string[] keys)
    {
        parse_arr_with_join(list_obj, true, keys);
    }

    static void parse_arr_with_join(JsonObject list_obj, bool is_join, params string[] keys)
    {
        // An empty key array is logged and ignored, since any element would index past it.
        int key_count = keys.Length;
        if (key_count == 0)
        {
            Util.Log("  [ ERROR ]  [ HeroData.parse_arr_with_join() ] : Key Count = 0  ==================================================================");
            return;
        }

        int key_idx = 0;
        int join_idx = 0;

        foreach (JsonObject temp in (List<JsonObject>)list_obj.GetValue())
        {
            string key = keys[key_idx];

            if (is_join == true)
                update(key + "/" + join_idx.ToString(), temp.ToString());
            else
                update(key, temp.ToString());

            key_idx++;
            if (is_join == true)
            {
                if (key_count == key_idx)
                {
                    key_idx = 0;
                    join_idx++;
                }
            }
            else
            {
                // In single-record mode the method returns as soon as every key is filled, so
                // extra elements are never read.
                if (key_count == key_idx)
                    return;
            }
        }
    }

    /// <summary>
    /// Each inner array is one record. Field n is stored as
    /// "&lt;title&gt;/&lt;keys[n]&gt;/&lt;record index&gt;", and extra fields are ignored. A null
    /// record is skipped without using an index, so the next record takes the index it would have
    /// had.
    /// </summary>
    static void parse_multi_arr(JsonObject list_obj, string title, params string[] keys)
    {
        int key_count = keys.Length;
        if (key_count == 0)
        {
            Util.Log("  [ ERROR ]  [ HeroData.parse_multi_arr() ] : Key Count = 0  ==================================================================");
            return;
        }

        int join_idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)list_obj.GetValue())
        {
            int key_idx = 0;

            if (temp == null)
                continue;

            foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
            {
                StringBuilder sbKey = Util.CleanStrBuilder();

                sbKey.Append(title);
                sbKey.Append("/");
                sbKey.Append(keys[key_idx]);
                sbKey.Append("/");
                sbKey.Append(join_idx.ToString());

                update(sbKey.ToString(), temp2.ToString());

                key_idx++;
                if (key_idx >= key_count)
                    break;
            }

            join_idx++;
        }
    }

    /// <summary>
    /// Full hero state in fixed positions. Position 3 writes "level", which update mirrors to
    /// "&lt;name&gt;/level"; the name was written at position 0, so the mirror uses the new name.
    /// Time positions get recv_date stamps.
    /// </summary>
    static void PARSE_H1(JsonObject pairs)
    {
        int key_idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: update("name", temp.GetValue().ToString()); break;
                case 1: update("race", temp.GetValue().ToString()); break;
                case 2: update("sex", temp.GetValue().ToString()); break;
                case 3: update("level", temp.ToString()); break;
                case 4: update("exp", temp.ToString()); break;
                case 5: update("pre_exp", temp.ToString()); break;
                case 6: update("next_exp", temp.ToString()); break;
                case 7: update("hp", temp.ToString()); break;
                case 8: update("max_hp", temp.ToString()); break;
                case 9: update("total_rank", temp.ToString()); break;
                case 10: update("attack_sum", temp.ToString()); break;
                case 11: update("defence", temp.ToString()); break;
                case 12:
                    update_list("buff", Util.JsonObjToList(temp));
                    // The buff list is stored whole and as indexed id/time pairs before
                    // PageDisplayHeroState.Check_Dot_Heal runs, so that check sees the new buffs.
                    parse_arr_join(temp, new string[] { "buff/id", "buff/remain_time" });
                    PageDisplayHeroState.Check_Dot_Heal(true);
                    break;
                case 13: update("recv_hp_time", temp.ToString()); break;
                case 14: update("faith_lv", temp.ToString()); break;
                case 15: update("revive_time", temp.ToString()); break;
                case 16: update("gen_hp", temp.ToString()); break;
            }

            key_idx++;
        }
    }

    /// <summary>
    /// Shorter state update using the same keys as PARSE_H1. Position 6 handles buffs the same way.
    /// </summary>
    static void PARSE_H2(JsonObject pairs)
    {
        int key_idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: update("gold", temp.ToString()); break;
                case 1: update("mana", temp.ToString()); break;
                case 2: update("hp", temp.ToString()); break;
                case 3: update("max_hp", temp.ToString()); break;
                case 4: update("attack_sum", temp.ToString()); break;
                case 5: update("defence", temp.ToString()); break;
                case 6:
                    update_list("buff", Util.JsonObjToList(temp));
                    parse_arr_join(temp, new string[] { "buff/id", "buff/remain_time" });
                    PageDisplayHeroState.Check_Dot_Heal(true);
                    break;
            }

            key_idx++;
        }
    }

    /// <summary>
    /// Position 0 is an action code: "1" raises "isDoHeal", "2" raises "isDoRevive", and any other
    /// value clears both. Codes "1" and "2" each set only one flag and leave the other as it was.
    /// </summary>
    static void PARSE_H4(JsonObject pairs)
    {
        int key_idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0:
                    if (temp.ToString() == "1")
                    {
                        update("isDoHeal", "1");
                    }
                    else if (temp.ToString() == "2")
                    {
                        update("isDoRevive", "1");
                    }
                    else
                    {
                        update("isDoHeal", "0");
                        update("isDoRevive", "0");
                    }
                    break;
                case 1: update("hp", temp.ToString()); break;
                case 2: update("max_hp", temp.ToString()); break;
            }

            key_idx++;
        }
    }

    /// <summary>
    /// Position 5 is a flattened list of city records with seven fields each. The city index comes
    /// first and names the keys for the next six; the name is unwrapped through GetValue.
    /// "city/peace_time/" is stamped as a time.
    /// </summary>
    static void PARSE_R1(JsonObject pairs)
    {
        int key_idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0:
                    update("guild_name", temp.GetValue().ToString());
                    break;
                case 1:
                    update("ally_num", temp.ToString());
                    break;
                case 2:
                    update("city_quest_state", temp.ToString());
                    break;
                case 3:
                    update("build_limit", temp.ToString());
                    break;
                case 4:
                    update("research_limit", temp.ToString());
                    break;
                case 5:
                    int city_key = 0;
                    string city_idx = null;
                    foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                    {
                        switch (city_key)
                        {
                            case 0: city_idx = temp2.ToString(); break;
                            case 1: update("city/name/" + city_idx, temp2.GetValue().ToString()); break;
                            case 2: update("city/army_sum/" + city_idx, temp2.ToString()); break;
                            case 3: update("city/map_pos/" + city_idx, temp2.ToString()); break;
                            case 4: update("city/area_pos/" + city_idx, temp2.ToString()); break;
                            case 5: update("city/cell_pos/" + city_idx, temp2.ToString()); break;
                            case 6: update("city/peace_time/" + city_idx, temp2.ToString()); break;
                        }

                        city_key++;
                        if (city_key > 6)
                            city_key = 0;
                    }
                    break;

                case 6:
                    update("gold", temp.ToString());
                    break;
                case 7:
                    update("mana", temp.ToString());
                    break;
                case 8:
                    update("crystal", temp.ToString());
                    break;
                case 9:
                    update("collect_gold_sum", temp.ToString());
                    break;
                case 10:
                    update("collect_mana_sum", temp.ToString());
                    break;
                case 11:
                    update("crystal_reward_time", temp.ToString());
                    break;
                case 12:
                    update("crystal_reward_num", temp.ToString());
                    break;
            }

            key_idx++;
        }
    }

    /// <summary>
    /// Every battle record is flattened into one "battle_info" list. Fields 3, 7, 13 and 14 are
    /// unwrapped with GetValue. Field 2 is kept out of the list and stored as
    /// "arrive_time/&lt;record&gt;". The other fields are added raw. A null message stores an empty
    /// list. The sync interval key ends in "_time", so it is stamped for select_time.
    /// </summary>
    static void PARSE_bbI(JsonObject pairs)
    {
        List<string> list = new List<string>();
        string arive_time = null;
        int pk_idx = 0;
        if (pairs != null)
        {
            foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
            {
                int key_idx = 0;

                foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                {
                    switch (key_idx)
                    {
                        case 2: arive_time = temp2.ToString(); break;
                        case 3: list.Add(temp2.GetValue().ToString()); break;
                        case 7: list.Add(temp2.GetValue().ToString()); break;
                        case 13: list.Add(temp2.GetValue().ToString()); break;
                        case 14: list.Add(temp2.GetValue().ToString()); break;
                        default: list.Add(temp2.ToString()); break;
                    }

                    key_idx++;
                }

                update("arrive_time/" + pk_idx.ToString(), arive_time);
                pk_idx++;
            }
        }
        update_list("battle_info", list);
        update("battle_info_update_time", SYNC_INTERVAL_BATTLE_INFO);
    }

    /// <summary>
    /// Reads [key, warp flag, warp time]. The time key contains "_time" and is stamped.
    /// </summary>
    static void PARSE_warppay(JsonObject pairs)
    {
        int key_idx = 0;
        string key_str = null;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (key_idx)
            {
                case 0: key_str = temp.ToString(); break;
                case 1: update("is_warp/" + key_str, temp.ToString()); break;
                case 2: update("warp_time/" + key_str, temp.ToString()); break;
            }
            key_idx++;
        }
    }
    /// <summary>
    /// A header of page, total pages and sort order, followed by the items. The list is keyed by
    /// both page and sort, and the total by page only.
    /// </summary>
    static void PARSE_ebbL(JsonObject pairs)
    {
        int idx = 0;
        List<string> auction_list_list = new List<string>();
        string page = null;
        string sort = null;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: page = temp.GetValue().ToString(); break;
                case 1: update("auction_list_total_page/" + page, temp.ToString()); break;
                case 2: sort = temp.ToString(); break;
                default: auction_list_list.Add(temp.ToString()); break;
            }

            idx++;
        }
        update_list("auction_list/" + page + "/" + sort, auction_list_list);
    }
    /// <summary>
    /// Three header values, then records of six fields. Field 1 is the key and also goes into the
    /// list. Field 5 is stored as "auction_time/&lt;key&gt;" instead of in the list. The other
    /// fields go into "auction_register_list", so each record adds five entries.
    /// </summary>
    static void PARSE_ebsL(JsonObject pairs)
    {
        int idx = 0;
        int key_idx = 0;
        List<string> auction_register_list = new List<string>();
        string key = null;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: update("auction_max_num", temp.ToString()); break;
                case 1: update("auction_now_num", temp.ToString()); break;
                case 2: update("auction_free_%", temp.ToString()); break;
                default:
                    if (key_idx == 1)
                    {
                        key = temp.ToString();
                        auction_register_list.Add(temp.ToString());
                    }
                    else if (key_idx == 5)
                        update("auction_time/" + key, temp.ToString());
                    else
                        auction_register_list.Add(temp.ToString());


                    if (++key_idx > 5)
                        key_idx = 0;

                    break;
            }

            idx++;
        }
        update_list("auction_register_list", auction_register_list);
    }


    /// <summary>
    /// Position 0 names the ranking, and every later element goes into "hero_rank/&lt;name&gt;".
    /// </summary>
    static void PARSE_hR(JsonObject pairs)
    {
        int idx = 0;
        string key = null;
        List<string> temp = new List<string>();

        foreach (JsonObject temp2 in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: key = temp2.GetValue().ToString(); break;
                default: temp.Add(temp2.ToString()); break;
            }

            idx++;
        }

        update_list("hero_rank/" + key, temp);
    }

    /// <summary>
    /// Records of six: a key and five times, saved to PlayerPrefs and stamped as
    /// "suppress_remain_time/&lt;key&gt;/1" through "/5". Numbering starts at 1 because the
    /// position itself is the suffix.
    /// </summary>
    static void PARSE_msI(JsonObject pairs)
    {
        int idx = 0;
        string key = null;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: key = temp.ToString(); break;
                default: update("suppress_remain_time/" + key + "/" + idx.ToString(), temp.ToString(), true); break;
            }

            idx++;

            if (idx > 5)
                idx = 0;
        }
    }

    /// <summary>
    /// A header of ranking key, page and page count, then records of five fields whose field 2 is
    /// unwrapped with GetValue. All records of a page go into one
    /// "rank_list/&lt;key&gt;/&lt;page&gt;" list.
    /// </summary>
    static void PARSE_rank(JsonObject pairs)
    {
        int idx = 0;
        int key_idx = 0;

        List<string> temp = new List<string>();
        string key = null;
        string pages = null;

        string page = null;
        foreach (JsonObject temp2 in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: key = temp2.GetValue().ToString(); break;
                case 1: page = temp2.ToString(); break;
                case 2: pages = temp2.ToString(); break;
                default:

                    if (key_idx == 2)
                        temp.Add(temp2.GetValue().ToString());
                    else
                        temp.Add(temp2.ToString());

                    // key_idx cycles 0 to 4, so it marks the field within each five-field record.
                    if (++key_idx > 4)
                        key_idx = 0;

                    break;
            }

            idx++;
        }

        update_list("rank_list/" + key + "/" + page, temp);
        update("rank_max_page/" + key, pages);
    }

    /// <summary>
    /// City records of six fields. Each city's index goes into "city_number_for_army_list".
    /// "city_army_list" gets index, name, race, position and army string, five entries per city.
    /// The peace time is stored only as a scalar.
    /// </summary>
    static void PARSE_aL(JsonObject pairs)
    {
        int idx = 0;

        List<string> city_number_for_army_list = new List<string>();
        List<string> city_army_list = new List<string>();

        string city_idx = null;
        string temp_str = null;

        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0:
                    city_idx = temp.ToString();
                    city_number_for_army_list.Add(city_idx);
                    city_army_list.Add(city_idx);
                    break;

                case 1:
                    temp_str = temp.GetValue().ToString();
                    update("city/name/" + city_idx, temp_str);
                    city_army_list.Add(temp_str);
                    break;
                case 2:
                    temp_str = temp.ToString();
                    update("city/race/" + city_idx, temp_str);
                    city_army_list.Add(temp_str);
                    break;
                case 3:
                    update("city/peace_time/" + city_idx, temp.ToString());
                    break;
                // The position string must have at least three "/" parts, map/area/cell; fewer
                // parts throw. "2/5/17" stores map 2, area 5 and cell 17.
                case 4:
                    temp_str = temp.GetValue().ToString();
                    List<string> map_pos = Util.Explude(temp_str, "/");
                    update("city/map_pos/" + city_idx, map_pos[0]);
                    update("city/area_pos/" + city_idx, map_pos[1]);
                    update("city/cell_pos/" + city_idx, map_pos[2]);
                    city_army_list.Add(temp_str);
                    break;
                // Six "/"-separated numbers are summed for "city/army_sum/<city>"; "10/20/0/5/0/1"
                // gives 36. The raw string stays in the list.
                case 5:
                    temp_str = temp.GetValue().ToString();
                    List<string> ar = Util.Explude(temp_str, "/");
                    int attack_sum_loyalty = 0;
                    attack_sum_loyalty += int.Parse(ar[0]);
                    attack_sum_loyalty += int.Parse(ar[1]);
                    attack_sum_loyalty += int.Parse(ar[2]);
                    attack_sum_loyalty += int.Parse(ar[3]);
                    attack_sum_loyalty += int.Parse(ar[4]);
                    attack_sum_loyalty += int.Parse(ar[5]);
                    update("city/army_sum/" + city_idx, attack_sum_loyalty.ToString());
                    city_army_list.Add(temp_str);
                    break;
            }

            idx++;
            if (idx > 5)
                idx = 0;
        }


        update_list("city_army_list", city_army_list);
        update_list("city_number_for_army_list", city_number_for_army_list);
        // This key contains "_time", so "30" is stamped and select_time can count it down.
        update("city_number_for_army_list/update_time", "30");
    }

    /// <summary>
    /// Positions 0 and 1 are two equipment sets, stored per slot name from EQUIP_NAMES with suffix
    /// "/0" or "/1" and also as whole lists. Positions 6 to 10 are held until the loop ends. Their
    /// suffix depends on "select_inven_slot", which is set at position 11 or kept from an earlier
    /// message.
    /// </summary>
    static void PARSE_inEH(JsonObject pairs)
    {
        int idx = 0;

        string health = null;
        string strength = null;
        string intelligence = null;
        string weight = null;
        string charm = null;

        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0:
                    int key_idx = 0;
                    foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                    {
                        update(EQUIP_NAMES[key_idx] + "/0", temp2.ToString());
                        key_idx++;
                    }

                    update_list("equip_0", Util.JsonObjToList(temp));
                    break;

                case 1:
                    int key_idx2 = 0;
                    foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                    {
                        update(EQUIP_NAMES[key_idx2] + "/1", temp2.ToString());
                        key_idx2++;
                    }

                    update_list("equip_1", Util.JsonObjToList(temp));
                    break;

                case 2: update("hp", temp.ToString()); break;
                case 3: update("max_hp", temp.ToString()); break;
                case 4: update("attack_sum", temp.ToString()); break;
                case 5: update("defence", temp.ToString()); break;
                case 6: health = temp.ToString(); break;
                case 7: strength = temp.ToString(); break;
                case 8: intelligence = temp.ToString(); break;
                case 9: weight = temp.ToString(); break;
                case 10: charm = temp.ToString(); break;
                case 11: update("select_inven_slot", temp.ToString()); break;
            }

            idx++;
        }

        // Only "0" selects slot 0. Any other value, including a missing one, writes the "/1" keys.
        if (select("select_inven_slot") == "0")
        {
            update("health/0", health);
            update("strength/0", strength);
            update("intellect/0", intelligence);
            update("command/0", weight);
            update("charm/0", charm);
        }
        else
        {
            update("health/1", health);
            update("strength/1", strength);
            update("intellect/1", intelligence);
            update("command/1", weight);
            update("charm/1", charm);
        }
    }

    /// <summary>
    /// Three bag lists by position; later positions are ignored.
    /// </summary>
    static void PARSE_inS(JsonObject pairs)
    {
        int idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: update_list("bag/1", Util.JsonObjToList(temp)); break;
                case 1: update_list("bag/2", Util.JsonObjToList(temp)); break;
                case 2: update_list("bag/3", Util.JsonObjToList(temp)); break;
            }

            idx++;
        }
    }

    /// <summary>
    /// The same stat array serves the hero and demon items. With no demon id at position 10, the
    /// values go to the hero's own keys. With a demon id, they go only to the demon store under
    /// "&lt;stat&gt;/demon/&lt;id&gt;" or "&lt;stat&gt;/&lt;slot&gt;/demon/&lt;id&gt;", which
    /// select reads back. Position 9, the inventory slot, must be present, since both branches call
    /// Equals on it.
    /// </summary>
    static void PARSE_inH(JsonObject pairs)
    {
        int idx = 0;

        string hp = null;
        string max_hp = null;
        string attack_sum = null;
        string defence = null;
        string health = null;
        string strength = null;
        string intelligence = null;
        string weight = null;
        string charm = null;
        string demon_id = null;
        string select_inven_slot = null;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: hp = temp.ToString(); break;
                case 1: max_hp = temp.ToString(); break;
                case 2: attack_sum = temp.ToString(); break;
                case 3: defence = temp.ToString(); break;
                case 4: health = temp.ToString(); break;
                case 5: strength = temp.ToString(); break;
                case 6: intelligence = temp.ToString(); break;
                case 7: weight = temp.ToString(); break;
                case 8: charm = temp.ToString(); break;
                case 9: select_inven_slot = temp.ToString(); break;
                case 10: demon_id = temp.ToString(); break;
            }

            idx++;
        }

        if (string.IsNullOrEmpty(demon_id) == true)
        {
            update("hp", hp);
            update("max_hp", max_hp);
            update("attack_sum", attack_sum);
            update("defence", defence);

            update("select_inven_slot", select_inven_slot);
            if (select_inven_slot.Equals("0"))
            {
                update("health/0", health);
                update("strength/0", strength);
                update("intellect/0", intelligence);
                update("command/0", weight);
                update("charm/0", charm);
            }
            else
            {
                update("health/1", health);
                update("strength/1", strength);
                update("intellect/1", intelligence);
                update("command/1", weight);
                update("charm/1", charm);
            }
        }
        else
        {
            // Written through Util.DicAdd directly, not update, so these keys get no recv_date
            // stamps and no logging.
            Util.DicAdd(sItemDemon, "hp/demon/" + demon_id, hp);
            Util.DicAdd(sItemDemon, "max_hp/demon/" + demon_id, max_hp);
            Util.DicAdd(sItemDemon, "attack_sum/demon/" + demon_id, attack_sum);
            Util.DicAdd(sItemDemon, "defence/demon/" + demon_id, defence);

            if (select_inven_slot.Equals("0"))
            {
                Util.DicAdd(sItemDemon, "health/0/demon/" + demon_id, health);
                Util.DicAdd(sItemDemon, "strength/0/demon/" + demon_id, strength);
                Util.DicAdd(sItemDemon, "intellect/0/demon/" + demon_id, intelligence);
                Util.DicAdd(sItemDemon, "command/0/demon/" + demon_id, weight);
                Util.DicAdd(sItemDemon, "charm/0/demon/" + demon_id, charm);
            }
            else
            {
                Util.DicAdd(sItemDemon, "health/1/demon/" + demon_id, health);
                Util.DicAdd(sItemDemon, "strength/1/demon/" + demon_id, strength);
                Util.DicAdd(sItemDemon, "intellect/1/demon/" + demon_id, intelligence);
                Util.DicAdd(sItemDemon, "command/1/demon/" + demon_id, weight);
                Util.DicAdd(sItemDemon, "charm/1/demon/" + demon_id, charm);
            }
        }
    }

    /// <summary>
    /// Position 0 holds ally buff pairs (id, remaining time). They are stored under
    /// "ally_buff/id/&lt;n&gt;" and, when a hero name is known, also under that name, matching the
    /// keys parse_parter_info writes for partners. Position 1 is the hero's own buff list, handled
    /// as in PARSE_H1.
    /// </summary>
    static void PARSE_mybfI(JsonObject pairs)
    {
        int idx = 0;
        List<string> buff_list = null;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0:
                    {
                        int key_idx = 0, temp_idx = 0;
                        string hero_name = select("name");

                        foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                        {
                            switch (key_idx)
                            {
                                case 0:
                                    update("ally_buff/id/" + temp_idx.ToString(), temp2.ToString());

                                    if (string.IsNullOrEmpty(hero_name) == false)
                                        update("ally_buff/id/" + hero_name + "/" + temp_idx.ToString(), temp2.ToString());
                                    break;

                                case 1:
                                    update("ally_buff/remain_time/" + temp_idx.ToString(), temp2.ToString());

                                    if (string.IsNullOrEmpty(hero_name) == false)
                                        update("ally_buff/remain_time/" + hero_name + "/" + temp_idx.ToString(), temp2.ToString());
                                    break;
                            }

                            key_idx++;
                            if (key_idx > 1)
                            {
                                key_idx = 0;
                                temp_idx++;
                            }
                        }

                        break;
                    }

                case 1:
                    buff_list = Util.JsonObjToList(temp);
                    update_list("buff", buff_list);
                    parse_arr_join(temp, new string[] { "buff/id", "buff/remain_time" });
                    PageDisplayHeroState.Check_Dot_Heal(true);
                    break;
            }

            idx++;
        }

        // The buff list alternates id and time, so its count halves to the buff count; six entries
        // give "3". Without position 1 the count is "0".
        if (buff_list == null)
            update("buff_num", "0");
        else
            update("buff_num", ((buff_list.Count / 2)).ToString());
    }

    /// <summary>
    /// Position 0 is the city index and position 1 is unwrapped. Everything but the index forms
    /// "army/summary/&lt;city&gt;".
    /// </summary>
    static void PARSE_armysummary1(JsonObject pairs)
    {
        List<string> list = new List<string>();
        string city_idx = string.Empty;

        int idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0:
                    city_idx = temp.ToString();
                    break;
                case 1:
                    list.Add(temp.GetValue().ToString());
                    break;
                default:
                    list.Add(temp.ToString());
                    break;
            }

            idx++;
        }

        update_list("army/summary/" + city_idx, list);
    }

    /// <summary>
    /// Same layout as PARSE_armysummary1, stored under "aid_army/summary/&lt;city&gt;".
    /// </summary>
    static void PARSE_armysummary2(JsonObject pairs)
    {
        List<string> list = new List<string>();
        string city_idx = string.Empty;

        int idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0:
                    city_idx = temp.ToString();
                    break;
                case 1:
                    list.Add(temp.GetValue().ToString());
                    break;
                default:
                    list.Add(temp.ToString());
                    break;
            }

            idx++;
        }

        update_list("aid_army/summary/" + city_idx, list);
    }

    /// <summary>
    /// Positions 0 to 2 give map, area and cell, defaulting to "0". The rest form the list, with 7,
    /// 9 and 10 unwrapped. An empty message stores nothing. The "/update_time" companion gets "30"
    /// and is stamped.
    /// </summary>
    static void PARSE_mcI(JsonObject pairs)
    {
        List<string> temp_list = new List<string>();
        string map = "0";
        string area = "0";
        string cell = "0";

        int idx = 0;

        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: map = temp.ToString(); break;
                case 1: area = temp.ToString(); break;
                case 2: cell = temp.ToString(); break;
                case 7: temp_list.Add(temp.GetValue().ToString()); break;
                case 9: temp_list.Add(temp.GetValue().ToString()); break;
                case 10: temp_list.Add(temp.GetValue().ToString()); break;
                default: temp_list.Add(temp.ToString()); break;
            }

            idx++;
        }

        if (idx > 0)
        {
            string key = "map_user/" + map + "/" + area + "/" + cell;
            update_list(key, temp_list);
            update(key + "/update_time", "30");
        }
    }

    /// <summary>
    /// Positions 0 and 1 locate the tile, and the rest form its list. Each tile key joins the
    /// "map_tile" group, so delete_group("map_tile") clears every tile registered there.
    /// </summary>
    static void PARSE_mI(JsonObject pairs)
    {
        List<string> temp_list = new List<string>();
        string map = "0";
        string area = "0";

        int idx = 0;

        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: map = temp.ToString(); break;
                case 1: area = temp.ToString(); break;
                default: temp_list.Add(temp.ToString()); break;
            }

            idx++;
        }

        string group_key = "map_tile/" + map + "/" + area;
        update_list(group_key, temp_list);
        add_key_group("map_tile", group_key);
    }



    /// <summary>
    /// Position 0 is the city, and positions 1 and 2 are its aid army count and force. Each later
    /// element is a record whose first field is unwrapped, and all records are flattened into
    /// "aid_army_list/&lt;city&gt;".
    /// </summary>
    static void PARSE_aidinfo(JsonObject pairs)
    {
        List<string> info = new List<string>();
        string city_idx = string.Empty;

        int idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0:
                    city_idx = temp.ToString();
                    break;
                case 1:
                    update("aid_army_num/" + city_idx, temp.ToString());
                    break;
                case 2:
                    update("aid_army_force/" + city_idx, temp.ToString());
                    break;
                default:
                    int temp_idx = 0;

                    foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                    {
                        if (temp_idx == 0)
                            info.Add(temp2.GetValue().ToString());
                        else
                            info.Add(temp2.ToString());

                        temp_idx++;
                    }

                    break;
            }

            idx++;
        }

        update_list("aid_army_list/" + city_idx, info);
    }

    /// <summary>
    /// Shares PARSE_armysummary2, so "armysummary3" overwrites the same "aid_army/summary/" key.
    /// </summary>
    static void PARSE_armysummary3(JsonObject pairs)
    {
        PARSE_armysummary2(pairs);
    }

    /// <summary>
    /// Positions 21 and 22 are times, stored separately and stamped; position 21 is also logged.
    /// Every other position after the id forms "city/summary/&lt;city&gt;", with position 1
    /// unwrapped.
    /// </summary>
    static void PARSE_townsummary(JsonObject pairs)
    {
        List<string> list = new List<string>();
        string city_id = string.Empty;

        int idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0:
                    city_id = temp.ToString();
                    break;
                case 1:
                    list.Add(temp.GetValue().ToString());
                    break;
                case 21:
                    Util.Log(temp.ToString());
                    update("city/prosperity_time/" + city_id, temp.ToString());
                    break;
                case 22:
                    update("city/move_time/" + city_id, temp.ToString());
                    break;
                default:
                    list.Add(temp.ToString());
                    break;
            }

            idx++;
        }

        update_list("city/summary/" + city_id, list);
    }

    /// <summary>
    /// Nested groups, each spread onto fixed keys by parse_arr. Group 4 overwrites "gen_hp" set
    /// earlier by group 2. Group 6 starts at "strength/1", so it writes no "health/1" entry.
    /// </summary>
    static void PARSE_herosummary(JsonObject pairs)
    {
        int idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0:
                    parse_arr(temp, new string[] { "attack_sum", "attack_ice", "attack_fire", "attack_poison", "attack_light", "attack_dark", "attack_undead", "splash_chance" });
                    break;
                case 1:
                    parse_arr(temp, new string[] { "defence", "defence_ice", "defence_fire", "defence_poison", "defence_light", "defence_dark" });
                    break;
                case 2:
                    parse_arr(temp, new string[] { "gen_hp", "heal", "heal_chance" });
                    break;
                case 3:
                    parse_arr(temp, new string[] { "haste", "sleep", "critical", "freeze", "fear", "curse", "resist" });
                    break;
                case 4:
                    parse_arr(temp, new string[] { "hp", "max_hp", "gen_hp", "recv_hp_time" });
                    break;
                case 5:
                    parse_arr(temp, new string[] { "health/0", "strength/0", "intellect/0", "command/0", "charm/0" });
                    break;
                case 6:
                    parse_arr(temp, new string[] { "strength/1", "intellect/1", "command/1", "charm/1" });
                    break;
                case 7:
                    update("add_exp", temp.ToString());
                    break;
                case 8:
                    update("item_discount", temp.ToString());
                    break;
                case 9:
                    update("sub_hero_discount", temp.ToString());
                    break;
            }

            idx++;
        }
    }

    /// <summary>
    /// Four header values, then one record per city from position 4 on: the city index first,
    /// followed by seven fields keyed by it.
    /// </summary>
    static void PARSE_cbI(JsonObject pairs)
    {
        int idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: update("collect_time", temp.ToString()); break;
                case 1: update("collect_ally_time", temp.ToString()); break;
                case 2: update("prosperity_sum", temp.ToString()); break;
                case 3: update("prosperity_max", temp.ToString()); break;

                default:
                    {
                        int key_idx = 0;
                        string city_idx = null;
                        foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                        {
                            switch (key_idx)
                            {
                                case 0: city_idx = temp2.ToString(); break;
                                case 1: update("city/race/" + city_idx, temp2.ToString()); break;
                                case 2: update("city/loyalty_time/" + city_idx, temp2.ToString()); break;
                                case 3: update("city/loyalty/" + city_idx, temp2.ToString()); break;
                                case 4: update("city/collect_gold/" + city_idx, temp2.ToString()); break;
                                case 5: update("city/collect_mana/" + city_idx, temp2.ToString()); break;
                                case 6: update("city/steal_time/" + city_idx, temp2.ToString()); break;
                                case 7: update("city/loyalty_max/" + city_idx, temp2.ToString()); break;
                            }

                            key_idx++;
                        }
                        break;
                    }
            }
            idx++;
        }
    }

    /// <summary>
    /// Five header values, then per-city records of ten fields from position 5 on, keyed by the
    /// city index in field 0.
    /// </summary>
    static void PARSE_chI(JsonObject pairs)
    {
        int idx = 0;
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: update("prosperity_sum", temp.ToString()); break;
                case 1: update("prosperity_max", temp.ToString()); break;
                case 2: update("honor_crystal", temp.ToString()); break;
                case 3: update("honor_crystal_cost_gold", temp.ToString()); break;
                case 4: update("honor_crystal_cost_mana", temp.ToString()); break;

                default:
                    {
                        int key_idx = 0;
                        string city_idx = null;
                        foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                        {
                            switch (key_idx)
                            {
                                case 0: city_idx = temp2.ToString(); break;
                                case 1: update("city/prosperity_accrue/" + city_idx, temp2.ToString()); break;
                                case 2: update("city/build_speed/" + city_idx, temp2.ToString()); break;
                                case 3: update("city/build_speed_next/" + city_idx, temp2.ToString()); break;

                                case 4: update("city/build_speed_duration/" + city_idx, temp2.ToString()); break;
                                case 5: update("city/build_speed_time/" + city_idx, temp2.ToString()); break;
                                case 6: update("city/honor_crystal_duration/" + city_idx, temp2.ToString()); break;
                                case 7: update("city/honor_crystal_time/" + city_idx, temp2.ToString()); break;
                                case 8: update("city/build_speed_gold/" + city_idx, temp2.ToString()); break;
                                case 9: update("city/build_speed_mana/" + city_idx, temp2.ToString()); break;
                            }

                            key_idx++;
                        }
                        break;
                    }
            }
            idx++;
        }
    }

    /// <summary>
    /// Each city record is the city index followed by one array per building in BUILD_NAMES order.
    /// Each array holds level, cost, required time, duration and remaining time. Field 3 belongs to
    /// "holy_tower" and gives "city/holy_tower/level/&lt;city&gt;" and the related keys.
    /// </summary>
    static void PARSE_cbD(JsonObject pairs)
    {
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            string city_idx = null;

            int key_idx = 0;
            foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
            {
                switch (key_idx)
                {
                    case 0:
                        city_idx = temp2.ToString();
                        break;
                    default:
                        string building_key = BUILD_NAMES[key_idx - 1];
                        int list_idx = 0;
                        foreach (JsonObject temp3 in (List<JsonObject>)temp2.GetValue())
                        {
                            switch (list_idx)
                            {
                                case 0: update("city/" + building_key + "/level/" + city_idx, temp3.ToString()); break;
                                case 1: update("city/" + building_key + "/cost/" + city_idx, temp3.ToString()); break;
                                case 2: update("city/" + building_key + "/requiretime/" + city_idx, temp3.ToString()); break;
                                case 3: update("city/" + building_key + "/duration/" + city_idx, temp3.ToString()); break;
                                case 4: update("city/" + building_key + "/remain_time/" + city_idx, temp3.ToString()); break;
                            }

                            list_idx++;
                        }
                        break;
                }

                key_idx++;
            }
        }
    }

    /// <summary>
    /// City records of up to seventeen fields, keyed by field 0. Fields 7 and 9 are stored without
    /// the city index, so the last city processed decides their values.
    /// </summary>
    static void PARSE_caI(JsonObject pairs)
    {
        int idx = 0;
        string city_idx = null;

        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            idx = 0;
            foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
            {
                switch (idx)
                {
                    case 0: city_idx = temp2.ToString(); break;
                    case 1: update("city/race/" + city_idx, temp2.ToString()); break;
                    case 2: update("city/army_force_sum/" + city_idx, temp2.ToString()); break;
                    case 3: update("city/army_force/draft_able/" + city_idx, temp2.ToString()); break;
                    case 4: update("city/aid_troops_count/" + city_idx, temp2.ToString()); break;
                    case 5: update("city/aid_troops_max/" + city_idx, temp2.ToString()); break;
                    case 6: update("city/attack/" + city_idx, temp2.ToString()); break;

                    case 7: update("city/attack_sum", temp2.ToString()); break;
                    case 8: update("city/defence/" + city_idx, temp2.ToString()); break;
                    case 9: update("city/defence_sum", temp2.ToString()); break;
                    case 10: update_list("city/army_num/" + city_idx, Util.JsonObjToList(temp2)); break;

                    // update_list never stamps, so the sums list gets a recv_date stamp here
                    // directly. It uses "0", the same Util.TimeStamp(0) base that select_time
                    // subtracts.
                    case 11:
                        string sum_key = "city/army_duration_sums/" + city_idx;
                        update_list(sum_key, Util.JsonObjToList(temp2));
                        update_recv_date(sum_key, "0");
                        break;
                    case 12: update_list("city/army_duration/" + city_idx, Util.JsonObjToList(temp2)); break;

                    case 13:
                        update_list("city/army_drafting/" + city_idx, Util.JsonObjToList(temp2));
                        break;

                    case 14: update_list("city/army_cost/" + city_idx, Util.JsonObjToList(temp2)); break;
                    case 15: update_list("city/army_cost_mana/" + city_idx, Util.JsonObjToList(temp2)); break;
                    case 16: update_list("city/army_population/" + city_idx, Util.JsonObjToList(temp2)); break;
                }

                idx++;
            }
        }
    }


    /// <summary>
    /// The first eighteen elements are three values for each of the six RESEARCH_NAMES in order:
    /// level, mana cost and required time. Once the last name has its three values, the index stops
    /// resetting. Every further element then falls into the default branch as an active research
    /// record.
    /// </summary>
    static void PARSE_crI(JsonObject pairs)
    {
        int idx = 0;
        int research_max = RESEARCH_NAMES.Count - 1;
        int research_idx = 0;
        string key = RESEARCH_NAMES[0];
        foreach (JsonObject temp in (List<JsonObject>)pairs.GetValue())
        {
            switch (idx)
            {
                case 0: update("city/level/" + key, temp.ToString()); break;
                case 1: update("city/cost_mana/" + key, temp.ToString()); break;
                case 2: update("city/requiretime/" + key, temp.ToString()); break;

                // An active research record is [research key, discount, speed, [building number,
                // duration, remaining time]]. The building number is 1-based into RESEARCH_NAMES,
                // so "3" means "army_attack". The research and the building are linked both ways
                // under "city/researching/".
                default:
                    string research_key = null;
                    int research_idx2 = 0;
                    foreach (JsonObject temp2 in (List<JsonObject>)temp.GetValue())
                    {
                        switch (research_idx2)
                        {
                            case 0: research_key = temp2.ToString(); break;
                            case 1: update("city/research_discount/" + research_key, temp2.ToString()); break;
                            case 2: update("city/research_speed/" + research_key, temp2.ToString()); break;

                            case 3:
                                string building_key = null;
                                int research_idx3 = 0;
                                foreach (JsonObject temp3 in (List<JsonObject>)temp2.GetValue())
                                {
                                    switch (research_idx3)
                                    {
                                        case 0:
                                            building_key = temp3.ToString();
                                            key = RESEARCH_NAMES[int.Parse(building_key) - 1];
                                            update("city/researching/" + key, research_key);
                                            update("city/researching/" + research_key, key);
                                            break;
                                        case 1: update("city/duration/" + key, temp3.ToString()); break;
                                        case 2: update("city/remain_time/" + key, temp3.ToString()); break;
                                    }

                                    research_idx3++;
                                }
                                break;
                        }

                        research_idx2++;
                    }
                    break;
            }

            idx++;

            // After every third element the key moves on to the next research name. At the last
            // name the reset stops, which leaves idx above 2 for the default branch.
            if (idx > 2)
            {
                if (research_idx < research_max)
                {
                    research_idx++;
                    idx = 0;
                    key = RESEARCH_NAMES[research_idx];
                }
            }
        }
    }

}
