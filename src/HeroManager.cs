/*
 * Saves the hero's current location name in PlayerPrefs under one key, through a single shared
 * instance.
 */
using UnityEngine;

// 영웅이 지금 있는 곳(화면 위치 이름)을 기억한다.
public class HeroManager
{
	public static readonly HeroManager instance = new HeroManager();

	private const string KEY = "hero_location";

	public string Load_HeroLocationName()
	{
		return PlayerPrefs.GetString(KEY, "00_Hero_Lobby");
	}

	public void Save_HeroLocation(string locationName)
	{
		PlayerPrefs.SetString(KEY, locationName);
	}
}
