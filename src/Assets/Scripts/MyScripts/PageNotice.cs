/*
 * Shows the latest notice in a scrollable label and returns to the hero lobby. The first
 * willAppear hands the dummy touch area to the scroller and camera, then destroys it. Each
 * willAppear rebuilds the text, sizes the scroller to the label height and keeps scrolling off
 * until appear enables it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class PageNotice : PageManager {
    UILabel Label;

    Scroller mScroller;

    GameObject Dumy_TouchArea;

    public CameraControl Camera_Control;

    void Awake() {
        Label = this.FindComponent<UILabel>("01_Lable");
        mScroller = this.AddComponent<Scroller>("04_Scroll");
        Dumy_TouchArea = this.FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");
        Camera_Control = this.AddComponent<CameraControl>("07_Camera_Scroll");
        Camera_Control.gameObject.SetActiveRecursively(false);
    }

    void MoveToBack() {
        Camera_Control.Enable(false);
        mScroller.enable = false;
        gm.MoveToPage("PageHeroLobby", 0.25f);
    }

    void Init_Camera_Scroll() {
        if (Dumy_TouchArea != null) {
            mScroller.touchArea = Dumy_TouchArea;
            mScroller.Delegate = this;
            Camera_Control.viewArea = Dumy_TouchArea;
            GameObject.Destroy(Dumy_TouchArea);
            // Nulling the field makes this setup run once, even though willAppear calls it every
            // time.
            Dumy_TouchArea = null;
        }
    }

    public override void willAppear() {
        Init_Camera_Scroll();

        Camera_Control.Enable(false);

        updatePage();

        mScroller.enable = false;
        // The scroll extent follows the text height, so updatePage must run before this line.
        mScroller.DimensionY = Util.LabelH(Label);
        mScroller.Comit();
        mScroller.init();
    }

    public override void appear() {
        Camera_Control.Enable(true);
        mScroller.enable = true;
    }

    public override void updatePage() {
        string _noticeId = HeroData.select("last_notice_id", true);
        // With no last notice id, the label keeps its previous text. Otherwise the list holds a
        // title, body and trailing line at indexes 0 to 2, wrapped in color tags; a missing list
        // shows a gray no-notice line.
        if (_noticeId != null) {

            List<String> _list = HeroData.select_list("notice_list/" + _noticeId, true);

            StringBuilder _sb = Util.CleanStrBuilder();
            if (_list != null) {
                _sb.Append("[ffaa00]标题 : ");
                _sb.Append(_list[0]);
                _sb.Append("[-]\n\n");
                _sb.Append(_list[1]);
                _sb.Append("\n\n");
                _sb.Append("[999999] - ");
                _sb.Append(_list[2]);
                _sb.Append("[-]\n");
            } else {
                _sb.Append("[999999] 无公告 [-]");
            }

            Label.text = _sb.ToString();
        }
    }
}
