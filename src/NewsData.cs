using System.Collections.Generic;

/// <summary>
/// One news item of the server's list.
/// </summary>
public class NewsData
{
	public int id;

	public static NewsData parseJSON(Dictionary<string, object> item)
	{
		NewsData n = new NewsData();
		n.id = (int)SpaceShipData.number(item, "id");
		return n;
	}
}
