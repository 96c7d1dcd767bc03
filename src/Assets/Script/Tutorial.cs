/*
 * Static tutorial helpers: one rebuilds a shared dictionary holding a single text entry keyed
 * "Page01_01", and three others write and read a PlayerPrefs string that records whether a quest
 * tutorial is at "Start" or "End".
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour {

    private string m_Toturial_Title;
    private int m_Tutorial_Step;
    public static Dictionary<string, string> m_Torurial_Text;
    
	void Start () {
		
	}

    public static void Update_TorurialText()
    {
        // A new dictionary is created on every call, so Add never meets a duplicate key.
        m_Torurial_Text = new Dictionary<string, string>();
        m_Torurial_Text.Add("Page01_01", "아아아 사랑하는 프레이즈씨 하지만 이럴수가를다 철수가 위용을자랑 하고싶지만"
                                         + "\n아직 빛나는 금발을 흩날릴수없는 철수는 느껴지는데" + "\n\n강해지는 고통을 느끼면서 용감한 모습을 보여주러 가기에는 부족함이 많은 철수는 이렇게"
                                         + "세상 한가운데에서 할말을 잃고있답니다.");
            
    }

    public static void Set_QestTutorial_Start()
    {
        PlayerPrefs.SetString("Situation_QuestTutorial_04", "Start");
    }

    public static void Set_QestTutorial_End()
    {
        PlayerPrefs.SetString("Situation_QuestTutorial_04", "End");
    }

    public static bool Is_QuestTutorial_End()
    {
        // Any stored value other than "End", including a key that was never set, gives false.
        bool trag = PlayerPrefs.GetString("Situation_QuestTutorial_04").Equals("End") ? true : false;
        return trag;
    }
}
