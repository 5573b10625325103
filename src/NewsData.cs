/*
 * Holds one news item from a decoded JSON object. The id may be a string or a number. A missing
 * key throws, while a JSON null becomes a null field.
 */
using System.Collections.Generic;

/// <summary>
/// One news item of the server's list.
/// </summary>
public class NewsData
{
	public int id;
	public string title;
	public string text;
	public string url;
	public string picture;
	public string button;

	public static NewsData parseJSON(Dictionary<string, object> item)
	{
		NewsData n = new NewsData();
		n.id = (int)SpaceShipData.number(item, "id");
		n.title = (string)item["title"];
		n.text = (string)item["text"];
		n.url = (string)item["url"];
		n.picture = (string)item["picture"];
		n.button = (string)item["button"];
		return n;
	}
}
