using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One news item of the server's list.
/// </summary>
public class NewsData
{
	public int id;

	public static NewsData parseJSON(Dictionary<string, object> item)
	{
		NewsData n = new NewsData();
		n.id = (int)double.Parse(System.Convert.ToString(item["id"], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
		return n;
	}
}
