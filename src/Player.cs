// The player record: one entry of a team's PlayerList.
using UnityEngine;

public class Player
{
	public string PlayerName = string.Empty;
	public string ScoreboardName = string.Empty;
	// Career figures as the team XML gives them.
	public string PlayedMatches = "0";
	public string PlayedInnings = "0";
	public string PlayerAge = string.Empty;
	public bool isCaptain = false;
	public bool isKeeper = false;
	public BatsmanInfo BatsmanList = new BatsmanInfo();
	public BowlerInfo BowlerList = new BowlerInfo();
	// Web edition: the Facebook user playing this slot and their picture.
	public string facebookName = string.Empty;
	public string PlayerProfileImageUrl = string.Empty;
	public Texture2D PlayerProfileImageTexture2D = null;
}
