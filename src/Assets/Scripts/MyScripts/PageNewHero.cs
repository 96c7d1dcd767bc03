/*
 * Drives the new-hero screen, where the player picks one of two heroes, can slide over to a lore
 * panel or a naming panel, types or randomly builds a name, and posts a create request. Awake
 * caches scene objects, wires both pick buttons and fills the two random-name lists from XML
 * resources. Each panel change runs two iTween slides, and each slide calls Complete_Change_Layer;
 * mRunningAniCount counts them down so buttons stay locked until both finish. mNowKeyText is
 * shared by keyboard polling in OnGUI, the random-name button and Message_04_Ok, and the ci tag
 * lets success_Recv_Data react only to the create request.
 */
using UnityEngine;

public class PageNewHero : PageManager {
    /// <summary>
    /// Either 0 or 1, taken from the pick button's tag suffix; it chooses the portrait, race text,
    /// explanation text and the herosex value sent.
    /// </summary>
    int mSelect_hero = 0;
    /// <summary>
    /// Slide tweens still running: set to 2 before each pair and decremented by
    /// Complete_Change_Layer.
    /// </summary>
    int mRunningAniCount = 0;
    tk2dSprite Sprite_Black_BG;
    GameObject Sprite_Portrait;
    GameObject ImageObject_02_BackGround_TL;
    GameObject ImageObject_03_BackGround_TR;
    GameObject ImageObject_04_BackGround_BR;
    GameObject ImageObject_05_BackGround_BL;
    GameObject ImageObject_01_Img_Slot;
    GameObject ImageObject_01_Img_rName;
    tk2dTextMesh Text_WhiteButton;
    tk2dTextMesh Text_BlackButton;
    tk2dTextMesh Text_Race;
    UILabel Text_InputHeroName;
    UILabel Label_Explanation;
    tk2dButton Btn_Select_White;
    tk2dButton Btn_Select_Black;
    GameObject Layer_Select;
    GameObject Layer_Explain;
    GameObject Layer_Naming;
    iPhoneKeyboard mKeyBoard;
    /// <summary>
    /// Latest name text, or the placeholder string when the keyboard field is empty.
    /// </summary>
    string mNowKeyText = string.Empty;
    /// <summary>
    /// Set only after the explanation panel has finished sliding in; Update then scrolls the label.
    /// </summary>
    bool mIsLabel_Action = false;
    /// <summary>
    /// Y at which the scrolling label wraps back to its start; 0 means the explanation panel is not
    /// open, which Complete_Change_Layer checks before starting the scroll.
    /// </summary>
    float mLabel_Limit_Y = 0.0f;

    /// <summary>
    /// 为新增英雄取名字用
    /// </summary>

    System.Collections.ArrayList rHeroName1 = new System.Collections.ArrayList();

    /// <summary>
    /// Second halves for random names; Message_05_rName joins one entry from each list, and showXml
    /// fills both.
    /// </summary>
    System.Collections.ArrayList rHeroName2 = new System.Collections.ArrayList();

    void Awake() {
        Sprite_Portrait = this.FindComponent<GameObject>("01_Hero_Portrait");

        Text_WhiteButton = this.FindComponent<tk2dTextMesh>("01_Text_ButtonName_White");
        Text_BlackButton = this.FindComponent<tk2dTextMesh>("01_Text_ButtonName_Black");
        Text_Race = this.FindComponent<tk2dTextMesh>("02_Text_HeroRace");
        Text_InputHeroName = this.FindComponent<UILabel>("01_Text_InputHeroName");

        Btn_Select_White = this.FindComponent<tk2dButton>("01_Button_White");
        Btn_Select_Black = this.FindComponent<tk2dButton>("02_Button_Black");

        Layer_Select = this.FindComponent<GameObject>("02_Hero_CreatePage");
        Layer_Explain = this.FindComponent<GameObject>("03_Hero_Explanation");
        Layer_Naming = this.FindComponent<GameObject>("04_Input_Name");

        Label_Explanation = this.FindComponent<UILabel>("05_Label_Explanation");
        Sprite_Black_BG = this.FindComponent<tk2dSprite>("06_Sprite_Black_BG");

        Label_Explanation.gameObject.SetActiveRecursively(false);
        // The tags end in 0 and 1 so StatusData.getButtonIndex can map a press back to the hero
        // index.
        Btn_Select_White.tag = (StatusData.BUTTON_ + "0");
        Btn_Select_Black.tag = (StatusData.BUTTON_ + "1");

        Btn_Select_White.ButtonUpEvent += ButtonEvent_Select_Hero;
        Btn_Select_Black.ButtonUpEvent += ButtonEvent_Select_Hero;

        ImageObject_02_BackGround_TL = this.FindComponent<GameObject>("02_BackGround_TL");
        ImageObject_03_BackGround_TR = this.FindComponent<GameObject>("03_BackGround_TR");
        ImageObject_04_BackGround_BR = this.FindComponent<GameObject>("04_BackGround_BR");
        ImageObject_05_BackGround_BL = this.FindComponent<GameObject>("05_BackGround_BL");
        ImageObject_01_Img_Slot = this.FindComponent<GameObject>("01_Img_Slot");
        ImageObject_01_Img_rName = this.FindComponent<GameObject>("01_Img_Random");
        // Loads the name lists once per page instance, before Message_05_rName can need them.
        showXml();
    }

    /// <summary>
    /// Polls the on-screen keyboard that Message_04_Name opened, on every GUI event.
    /// </summary>
    void OnGUI() {
        if (mKeyBoard != null) {
            if (mKeyBoard.done) {
                // Spaces are stripped from a typed name, but the placeholder is left as it is.
                if (mNowKeyText.Length > 0 && !mNowKeyText.Equals("输入英雄名称")) {
                    mNowKeyText = mNowKeyText.Replace(" ", string.Empty);
                }

                string result = null;
                // A name of 20 or more characters is rejected with a popup, and the field is reset
                // to the gray placeholder; shorter text is shown as typed.
                if (mNowKeyText.Length >= 20) {
                    gm.ShowPopUp("PopChangename", false, null);
                    mKeyBoard.active = false;
                    mKeyBoard.text = "输入英雄名称";
                    mNowKeyText = string.Empty;
                    result = mKeyBoard.text = "输入英雄名称";
                    Text_InputHeroName.color = Color.gray;
                } else {
                    result = mNowKeyText;
                }

                Text_InputHeroName.text = result;

                Text_InputHeroName.Commit();

                if (!Text_InputHeroName.text.Equals("输入英雄名称")) {
                    Text_InputHeroName.color = Color.white;
                }

                // Dropping the keyboard reference stops the polling and re-enables the buttons
                // that were locked when it opened.
                gm.isLockAllButtons = false;
                mKeyBoard = null;

            } else if (mKeyBoard.active && !mKeyBoard.Equals(mNowKeyText)) {
                // While the player types, an empty field falls back to the placeholder text in
                // gray.
                mNowKeyText = mKeyBoard.text;
                if (mNowKeyText.Length > 0 && !mNowKeyText.Equals("输入英雄名称")) {
                    if (!Text_InputHeroName.text.Equals("输入英雄名称")) {
                        Text_InputHeroName.color = Color.white;
                    }
                } else {
                    mNowKeyText = "输入英雄名称";
                    Text_InputHeroName.color = Color.gray;
                }
                if (!Text_InputHeroName.text.Equals("输入英雄名称")) {
                    Text_InputHeroName.color = Color.white;
                }
            }
        }
    }

    void ButtonEvent_Select_Hero(tk2dButton Btn_Select_Hero) {
        // Pressing the hero already selected does nothing; a change repaints the portrait, race
        // text and button colors.
        int _index = StatusData.getButtonIndex(Btn_Select_Hero);

        if (_index == mSelect_hero)
            return;

        mSelect_hero = _index;
        updatePage();
    }
    //==============================Page Changes================================//

    void Message_02_MoveToHeroList() {
        gm.MoveToPage("PageHeroList", 0.25f);
    }

    void Message_02_MoveTo_InputName() {

        gm.isLockAllButtons = true;
        // The two tweens below each call Complete_Change_Layer once, so the count starts at 2.
        mRunningAniCount = 2;

        // Positions are reset first so the naming panel always enters from 640 units to the right
        // while the pick panel leaves to the left.
        Layer_Select.transform.localPosition = Vector3.zero;
        Layer_Naming.transform.localPosition = new Vector3(640.0f, 0.0f, 0.0f);
        iTween.MoveBy(Layer_Select, iTween.Hash("x", WIDTH(-640.0f), "time", 0.5, "oncomplete", "Complete_Change_Layer", "oncompletetarget", this.gameObject));
        iTween.MoveBy(Layer_Naming, iTween.Hash("x", WIDTH(-640.0f), "time", 0.5, "oncomplete", "Complete_Change_Layer", "oncompletetarget", this.gameObject));

        // Tags the page state; Message_04_Cancel clears it again.
        ci = "InputName";
    }

    void Message_02_MoveTo_Explanation() {

        gm.isLockAllButtons = true;
        mRunningAniCount = 2;

        Layer_Select.transform.localPosition = Vector3.zero;
        Layer_Explain.transform.localPosition = new Vector3(640.0f, 0.0f, 0.0f);
        iTween.MoveBy(Layer_Select, iTween.Hash("x", WIDTH(-640.0f), "time", 0.5, "oncomplete", "Complete_Change_Layer", "oncompletetarget", this.gameObject));
        iTween.MoveBy(Layer_Explain, iTween.Hash("x", WIDTH(-640.0f), "time", 0.5, "oncomplete", "Complete_Change_Layer", "oncompletetarget", this.gameObject));
        // Fades the black backdrop from alpha 0 to 0.65 through updateColor.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", new Color(1.0f, 1.0f, 1.0f, 0.0f), "to", new Color(1.0f, 1.0f, 1.0f, 0.65f), "onupdate", "updateColor", "time", 0.4f));

        // updatePage sets the race text to one space for hero 0 and two spaces for hero 1, so this
        // picks the lore text for the selected hero.
        if (Text_Race.text.Equals(" ")) {
            Label_Explanation.text = "为了捍卫圣地，\n净化邪恶侵占的土地。\n \n2400年前，伊普尔试图拯救苍生、驱除黑暗，酝酿新的宇宙世界，自此神圣骑士团诞生，以铲除黑暗势力为己任。\n \n为获得胜利，在突破地狱中心时，英勇的战士们几乎全军覆灭，\n在如此屈辱性的撤退后，雷诺给予神圣骑士团祝福，赐予永恒的生命。\n \n当神圣骑士们再度孕育而生被邪恶势力发现之时，已变得日趋强大，自此世上所有黑暗生物都开始惧怕他们。为了世界的和平，骑士们再次背负起自己神圣的使命，抵御这场浩劫。";
        } else {
            Label_Explanation.text = "诅咒伪装的世界,\n为了绝对的力量 \n \n在战役中的士兵们体力已经严重透支。他们选择牺牲特拉诺瓦阿里亚斯大陆来获取成功。当人们沉浸在这虚假的胜利中时，却忘记了生活在这个城市中的灵魂已经被黑暗所笼罩。\n \n特拉诺瓦阿里亚斯大陆失去了守护，跌落到地狱的深渊中万劫不复。\n\n从此，陷入绝望灵魂们背负起血海深仇，为了拯救这沉睡的特拉诺瓦阿里亚斯大陆，再次出现在了这个世界上。";
        }

        Label_Explanation.gameObject.SetActiveRecursively(true);
        // The label starts at y = -355 and wraps once it passes its own height plus 850; a label
        // 400 units tall wraps at y = 1250, about 32 seconds at 50 units per second.
        Label_Explanation.transform.localPosition = new Vector3(0.0f, -355.0f, -10.0f);
        mLabel_Limit_Y = Util.LabelH(Label_Explanation) + 800.0f + 50.0f;
    }

    void updateColor(Color color) {
        Sprite_Black_BG.color = color;
    }

    void Message_03_Ok() {

        gm.isLockAllButtons = true;
        mRunningAniCount = 2;

        // Slides both panels back to the right and fades the backdrop out.
        iTween.MoveBy(Layer_Select, iTween.Hash("x", WIDTH(640.0f), "time", 0.5, "oncomplete", "Complete_Change_Layer", "oncompletetarget", this.gameObject));
        iTween.MoveBy(Layer_Explain, iTween.Hash("x", WIDTH(640.0f), "time", 0.5, "oncomplete", "Complete_Change_Layer", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", new Color(1.0f, 1.0f, 1.0f, 0.65f), "to", new Color(1.0f, 1.0f, 1.0f, 0.0f), "onupdate", "updateColor", "time", 0.4f));
        Label_Explanation.gameObject.SetActiveRecursively(false);
        // Clearing the limit before the tweens end keeps Complete_Change_Layer from restarting the
        // scroll.
        mLabel_Limit_Y = 0.0f;
        mIsLabel_Action = false;
    }

    void Update() {
        if (mIsLabel_Action) {
            Vector3 _loc_vc3 = Label_Explanation.transform.localPosition;
            // Moves the label up 50 units per second, independent of frame rate, and jumps back to
            // -355 after it passes mLabel_Limit_Y.
            _loc_vc3.y += 50.0f * Time.deltaTime;
            if (_loc_vc3.y > mLabel_Limit_Y) {
                _loc_vc3.y = -355.0f;
            }
            Label_Explanation.transform.localPosition = _loc_vc3;
        }

    }

    void Message_04_Cancel() {

        gm.isLockAllButtons = true;

        iTween.MoveBy(Layer_Select, iTween.Hash("x", WIDTH(640.0f), "time", 0.5, "oncomplete", "Complete_Change_Layer", "oncompletetarget", this.gameObject));
        iTween.MoveBy(Layer_Naming, iTween.Hash("x", WIDTH(640.0f), "time", 0.5, "oncomplete", "Complete_Change_Layer", "oncompletetarget", this.gameObject));

        mRunningAniCount = 2;

        ci = string.Empty;
    }

    void Message_04_Name() {
        gm.isLockAllButtons = true;
        // Buttons stay locked until OnGUI sees the keyboard finish.
        mKeyBoard = iPhoneKeyboard.Open(string.Empty, iPhoneKeyboardType.NamePhonePad, false, false, false);
    }

    void Complete_Change_Layer() {
        mRunningAniCount--;
        // Only the last of the paired tweens unlocks the buttons; scrolling starts only if the
        // explanation panel set a non-zero limit.
        if (mRunningAniCount <= 0) {
            gm.isLockAllButtons = false;
            if (mLabel_Limit_Y != 0.0f) {
                mIsLabel_Action = true;
            }
        }
    }

    void Message_04_Ok() {

        string sendname = null;

        // Empty text or the placeholder counts as no name.
        if (mNowKeyText.Length > 0 && !mNowKeyText.Equals("输入英雄名称")) {
            sendname = mNowKeyText;
        }

        // When StatusData.IS_LOGING is set and no name was given, a name from superman1 to
        // superman199 is generated, since Random.Range's integer upper bound is exclusive.
        if (StatusData.IS_LOGING && sendname == null) {
            sendname = "superman" + Random.Range(1, 200);
        }

        if (string.IsNullOrEmpty(sendname)) {
            gm.ShowAlert("请输入名称");
            return;
        }
        // Accepts 2 to 8 characters from the CJK range 一 to 龥, ASCII letters, digits and
        // underscore; for example, ab_1 passes, while a single character or a 9-character name
        // fails.
        var regex = new System.Text.RegularExpressions.Regex("^[一-龥_a-zA-Z0-9_]{2,8}\\z");
        if (!regex.IsMatch(sendname) || sendname.Length > 8) {
            gm.ShowAlert("请正确输入英雄名称");
            return;
        }
        string _hero_class = mSelect_hero.ToString();
        // Hero 1 is sent as sex 1, and any other index as 0.
        string _hero_sex = (mSelect_hero == 1 ? "1" : "0");
        string _num = StatusData.select("Select_Slot_Num");

        // When no slot number is stored, slot 1 is used.
        if (string.IsNullOrEmpty(_num)) {
            _num = "1";
        }

        var _f = Util.Post("do", "create",
                           "heroname", sendname,
                           "heroclass", _hero_class,
                           "herosex", _hero_sex,
                           "num", _num,
                           "st", PageCrystal.STORE_NAME);

        // The tag lets success_Recv_Data recognise the reply to this request.
        ci = "Send_New_Hero_data";

        gm.URL(_f, URLRequest.PHP_HEROSELECT);
    }

    //-------------------------------------------------------------//

    public override void willAppear() {
        // Resets the page each time it shows: backdrop textures, a hidden explanation, a
        // transparent black backdrop, the scroll stopped and a gray placeholder in the name field.
        EventManager.Change_Texture(ImageObject_02_BackGround_TL, "01_Hero_Portrait/01_Character_" + (mSelect_hero == 0 ? "upper" : "upper"));
        EventManager.Change_Texture(ImageObject_03_BackGround_TR, "01_Hero_Portrait/01_Character_" + (mSelect_hero == 0 ? "upper" : "upper"));
        EventManager.Change_Texture(ImageObject_04_BackGround_BR, "01_Hero_Portrait/01_Character_" + (mSelect_hero == 0 ? "Low" : "Low"));
        EventManager.Change_Texture(ImageObject_05_BackGround_BL, "01_Hero_Portrait/01_Character_" + (mSelect_hero == 0 ? "Low" : "Low"));
        EventManager.Change_Texture(ImageObject_01_Img_Slot, "14_HeroList/00_Intro_Character_input_ex");
        EventManager.Change_Texture(ImageObject_01_Img_rName, "14_HeroList/00_Intro_Random_Name");
        Label_Explanation.gameObject.SetActiveRecursively(false);
        Sprite_Black_BG.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        mLabel_Limit_Y = 0.0f;
        mIsLabel_Action = false;
        updatePage();
        Text_InputHeroName.text = "输入英雄名称";
        Text_InputHeroName.color = Color.gray;
        Text_InputHeroName.Commit();

    }
    public override void updatePage() {
        if (mSelect_hero == 0) {
            EventManager.Change_Texture(Sprite_Portrait, "01_Hero_Portrait/01_Character_Whiteimage");
            Text_Race.text = " ";
            Text_WhiteButton.color = Color.yellow;
            Text_BlackButton.color = Color.white;
        } else {
            EventManager.Change_Texture(Sprite_Portrait, "01_Hero_Portrait/01_Character_Blackimage");
            Text_Race.text = "  ";
            Text_WhiteButton.color = Color.white;
            Text_BlackButton.color = Color.yellow;
        }

        // tk2d text meshes redraw only after Commit.
        Text_Race.Commit();
        Text_WhiteButton.Commit();
        Text_BlackButton.Commit();
    }

    public override void success_Recv_Data() {
        // Reacts only to the create request tagged in Message_04_Ok: it clears the tag, calls
        // StatusData.IsTryPostTrue for the hero list page, reports the new role and an initial
        // gold amount of 32, then returns to the hero list.
        if (ci == "Send_New_Hero_data") {
            ci = null;
            StatusData.IsTryPostTrue("PageHeroList");
            iOS_InAppPurchase.GetInstance().creat_Role(mNowKeyText);
            iOS_InAppPurchase.GetInstance().td_Get_Gold("初始获得", 32);
            gm.MoveToPage("PageHeroList", 0.25f);
        }
    }
    public override void err_Recv_Data() {
        // A failed request clears the tag, so a later success reply is ignored.
        ci = string.Empty;
    }
    void Message_05_rName() {
        // Integer Random.Range excludes the maximum, so every entry can be picked; both lists must
        // be non-empty. For example, lists of 50 and 40 entries give 2000 combinations.
        string _t1 = (string)rHeroName1[Random.Range(0, rHeroName1.Count)];
        string _t2 = (string)rHeroName2[Random.Range(0, rHeroName2.Count)];
        string _t3 =_t1 + _t2;

        Text_InputHeroName.text = _t3;
        Text_InputHeroName.color = Color.white;
        // Stored as if typed, so Message_04_Ok sends it.
        mNowKeyText = _t3;
    }

    /// <summary>
    /// Reads the text of each child element under the alldata root of the name1 and name2 text
    /// resources into the two lists; XmlResolver is null, so no external entities are resolved.
    /// </summary>
    public void showXml() {
        TextAsset _XML_misson_Manager = (TextAsset)Resources.Load("name1", typeof(TextAsset));
        System.Xml.XmlDocument _XmlDoc = new System.Xml.XmlDocument();
        _XmlDoc.XmlResolver = null;
        _XmlDoc.LoadXml(_XML_misson_Manager.text);
        System.Xml.XmlNodeList NodeList_Level = _XmlDoc.SelectSingleNode("alldata").ChildNodes;
        foreach (System.Xml.XmlElement Element in NodeList_Level) {
            rHeroName1.Add(Element.InnerText);
        }
        _XML_misson_Manager = (TextAsset)Resources.Load("name2", typeof(TextAsset));
        _XmlDoc = new System.Xml.XmlDocument();
        _XmlDoc.XmlResolver = null;
        _XmlDoc.LoadXml(_XML_misson_Manager.text);
        NodeList_Level = _XmlDoc.SelectSingleNode("alldata").ChildNodes;
        foreach (System.Xml.XmlElement Element in NodeList_Level) {
            rHeroName2.Add(Element.InnerText);
        }
    }
}
