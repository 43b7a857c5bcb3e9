using UnityEngine;

/// <summary>
/// One entry of the remote more-games list; image is null until it has loaded.
/// </summary>
public class MoreGamesItem
{
	public string game_no;
	public string game_name;
	public string game_link;
	public Texture image;
}
