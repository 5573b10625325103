/*
 * A static client for the game server. It downloads the spaceship list, destroyed ships, unlocked
 * power-ups, news, localized labels and settings, and falls back to a JSON copy in PlayerPrefs
 * when the download fails. init must run first, because parsing writes into the lists it creates.
 * loadSpaceshipData fills these lists and passes the callback a flag saying whether the cache was
 * used; preCheckData and saveCache take that same flag to merge local progress and persist fresh
 * data. Game results are sent through two chained asynchronous requests, each signed with a SHA-1
 * checksum, and news reads are reported the same way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System;


public class WebConnection {
	private const string ServerBaseURL = "http://game-server.example/";
	
	public static List<SpaceShipData> spaceships = null;            //sorted by distance to camera in world space
	public static List<SpaceShipData> spaceships_destroyed;
	/// <summary>
	/// Holds the server's power-up ids, plus those preCheckData unlocks from local progress, with
	/// no duplicates added by that merge.
	/// </summary>
	public static List<int> powerups_unlocked;
	/// <summary>
	/// Integer flags from the server. init gives two keys a default of 0, and a parsed settings
	/// block replaces the whole dictionary.
	/// </summary>
	public static Dictionary<string,int> settings;
	/// <summary>
	/// Updated only when the data includes a custom_labels block.
	/// </summary>
	public static float last_loaded_time;
	public static List<NewsData> news;
	/// <summary>
	/// A new client is created for each request. All of them share m_container, so cookies carry
	/// over between requests.
	/// </summary>
	private static CookieAwareWebClient wc;
	public static string lastdate;
	/// <summary>
	/// Ids of the ships still listed, saved as a comma-separated string and sent back on the next
	/// list request.
	/// </summary>
	private static List<int> ss_alive;
	/// <summary>
	/// Holds a single callback: each loadSpaceshipData call replaces it rather than adding to it.
	/// </summary>
	private static event System.Action<bool> spaceshipDataLoaded;
	/// <summary>
	/// Raw text of the last document that decoded to an object; saveCache writes it to the cache.
	/// </summary>
	private static string cache_data;
	private static System.Uri uri;
	private static System.Net.CookieContainer m_container = null;

	/// <summary>
	/// These five fields carry values from the first result request to the second. Starting a new
	/// report before the first finishes overwrites them.
	/// </summary>
	public static int id_spaceship_saved;
	public static string user_saved;
	public static int current_saved;
	public static int result_to_send;
	public static string key_saved;
	
	public static void init(){
		spaceships = new List<SpaceShipData>();
		spaceships_destroyed = new List<SpaceShipData>();
		powerups_unlocked = new List<int>();
		ss_alive = new List<int>();
		news = new List<NewsData>();
		settings = new Dictionary<string,int>();
		// Defaults so these two keys can be read before any data has loaded.
		settings["command_centre_active"] = 0;
		settings["redeem_galaxy_points_active"] = 0;
		m_container = new System.Net.CookieContainer();
	}
	
	/// <summary>
	/// Checks only the device's network reachability; no request is made to the server.
	/// </summary>
	public static bool CheckForInternetConnection(){
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
		   Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork){
			return true;
		}else{
			return false;
		}
	}
	
	public static string getServerURL(){
		// The query sends the read news ids, the locale twice, the alive ship list, and the
		// escaped last update date, which defaults to an all-zero timestamp. Test mode adds a
		// testing flag.
		return ServerBaseURL + "spaceshiplist.php?v=2&nr="+PlayerPrefs.GetString("news_read",string.Empty)+"&lang="+LocaleManager.current_locale+"&alive="+PlayerPrefs.GetString("spaceshiplist_alive",string.Empty)+"&locale="+LocaleManager.current_locale+"&lastdate="+WWW.EscapeURL(PlayerPrefs.GetString("lastdate","0000-00-00 00:00:00"))+((!GlobalData.TestMode) ? string.Empty:"&testing=qa");

	}

	public static void prefillCache(){
		string soFar = PlayerPrefs.GetString("spaceshiplist_cache", string.Empty);
		
		// The built-in list is written only when no cache exists, so a stored server copy is never
		// replaced.
		if (soFar == string.Empty){
			// A default document in the same shape the server returns, with spaceships, destroyed,
			// powerups, news, date, custom_labels and settings, so the first offline launch still
			// has ships to show.
			string data = "{\"spaceships\":[{\"id\":\"14\",\"name\":\"PORTUGAL\",\"city\":\"PORTUGAL\",\"city_default\":\"PORTUGAL\",\"coordx\":\"-16.9167\",\"coordy\":\"32.65\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"2\",\"powerup_to_unlock\":\"3\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"40\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"PRT\"},{\"id\":\"15\",\"name\":\"RUSSIA\",\"city\":\"RUSSIA\",\"city_default\":\"RUSSIA\",\"coordx\":\"28.6\",\"coordy\":\"59.3667\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"2\",\"powerup_to_unlock\":\"16\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"20\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"RUS\"},{\"id\":\"16\",\"name\":\"Donovan\",\"city\":\"USA\",\"city_default\":\"USA\",\"coordx\":\"-117.628\",\"coordy\":\"34.0528\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"1\",\"powerup_to_unlock\":\"12\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"54\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"USA\"},{\"id\":\"17\",\"name\":\"ENGLAND\",\"city\":\"ENGLAND\",\"city_default\":\"ENGLAND\",\"coordx\":\"-3\",\"coordy\":\"53.4167\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"3\",\"powerup_to_unlock\":\"13\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"32\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"GBR\"},{\"id\":\"18\",\"name\":\"SPAIN\",\"city\":\"SPAIN\",\"city_default\":\"SPAIN\",\"coordx\":\"-3.86667\",\"coordy\":\"40.3333\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"2\",\"powerup_to_unlock\":\"19\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"10\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"ESP\"},{\"id\":\"19\",\"name\":\"SOUTH KOREA\",\"city\":\"SOUTH KOREA\",\"city_default\":\"SOUTH KOREA\",\"coordx\":\"127\",\"coordy\":\"37.5833\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"3\",\"powerup_to_unlock\":\"17\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"26\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"KOR\"},{\"id\":\"20\",\"name\":\"COLOMBIA\",\"city\":\"COLOMBIA\",\"city_default\":\"COLOMBIA\",\"coordx\":\"-74.2017\",\"coordy\":\"11.2361\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"3\",\"powerup_to_unlock\":\"10\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"18\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"COL\"},{\"id\":\"21\",\"name\":\"NIGERIA\",\"city\":\"NIGERIA\",\"city_default\":\"NIGERIA\",\"coordx\":\"3.39583\",\"coordy\":\"6.45306\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"1\",\"powerup_to_unlock\":\"6\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"6\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"NGA\"},{\"id\":\"22\",\"name\":\"ITALY\",\"city\":\"ITALY\",\"city_default\":\"ITALY\",\"coordx\":\"8.48333\",\"coordy\":\"44.3\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"1\",\"powerup_to_unlock\":\"9\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"6\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"ITA\"},{\"id\":\"23\",\"name\":\"CHINA\",\"city\":\"CHINA\",\"city_default\":\"CHINA\",\"coordx\":\"118.767\",\"coordy\":\"32.05\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"3\",\"powerup_to_unlock\":\"4\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"6\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"CHN\"},{\"id\":\"24\",\"name\":\"BRAZIL\",\"city\":\"BRAZIL\",\"city_default\":\"BRAZIL\",\"coordx\":\"-47.3308\",\"coordy\":\"-22.7389\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"1\",\"powerup_to_unlock\":\"7\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"2\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"BRA\"},{\"id\":\"25\",\"name\":\"GERMANY\",\"city\":\"GERMANY\",\"city_default\":\"GERMANY\",\"coordx\":\"10.1811\",\"coordy\":\"47.9878\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"1\",\"powerup_to_unlock\":\"5\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"2\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"DEU\"},{\"id\":\"33\",\"name\":\"ARGENTINA\",\"city\":\"ARGENTINA\",\"city_default\":\"ARGENTINA\",\"coordx\":\"-60.65\",\"coordy\":\"-32.95\",\"victories_needed\":\"-1\",\"victories_current\":\"0\",\"looses_current\":\"0\",\"difficulty_level\":\"2\",\"powerup_to_unlock\":\"2\",\"prize_for_all\":\"1\",\"quavilor_victories\":\"10\",\"victories_to_unlock_powerup\":\"6\",\"country_code\":\"ARG\"}],\"destroyed\":[],\"powerups\":[],\"news\":[],\"date\":\"2014-06-10 10:43:22\",\"custom_labels\":{\"share_records_text\":\"I've achieved [points] points battling the alien invasion with The Galaxy 11 #G11 [link]\",\"share_help\":\"Please help me to defend [city] against the alien invasion with The Galaxy 11 #G11 [link]\",\"intro_news_title\":\"ALIENS ARE THREATENING EARTH\",\"intro_news_desc\":\"Our planet has been threatened, and one game of football will decide our fate.\\n\\nThe aliens exist, and they play sports. Last night aliens visited Franz Beckenbauer and they want to play football against humans.\\n\\nIf we lose, they will destroy the planet. Now it is up to us to put together a team. Only football can save the planet.\",\"command_centre_button\":\"Command Center\",\"redeem_galaxy_points_button\":\"Submit Galaxy Points\"},\"settings\":{\"command_centre_active\":\"0\",\"redeem_galaxy_points_active\":\"1\"}}";
			PlayerPrefs.SetString("spaceshiplist_cache", data);
			PlayerPrefs.Save();
		}
	}


	public static void loadSpaceshipData(System.Action<bool> dataloaded){
		cache_data = string.Empty;
		spaceshipDataLoaded = dataloaded;
		wc = new CookieAwareWebClient(m_container);
		try{
			// DownloadString is synchronous, so the caller waits for the response. Any exception,
			// such as no network or a bad response, switches to the cached copy.
			string data = wc.DownloadString(getServerURL());
			parseSpaceShipData(data,false);
		}catch(System.Exception){
			//load cache
			string data = PlayerPrefs.GetString("spaceshiplist_cache",string.Empty);
			parseSpaceShipData(data,true);
		}
	}
	
	/// <summary>
	/// Decodes the JSON and refills the static lists, then invokes the callback. If decoding fails
	/// or the root is not an object, nothing changes and the callback is not called. An exception
	/// during filling is only logged, which can leave the lists partly refilled and also skips the
	/// callback.
	/// </summary>
	private static void parseSpaceShipData(string data, bool is_cache){
		bool result = false;
		object jsonobj = JsonParser.JsonDecode(data, ref result);
		if(result){
			try{
				if(jsonobj.GetType() == typeof(Dictionary<string,object>)){
					cache_data = data;
					spaceships.Clear();
					spaceships_destroyed.Clear();
					Dictionary<string,object> dictObj = (Dictionary<string,object>)jsonobj;
					// spaceships, destroyed and powerups are required keys: a missing key throws
					// and is caught below. news, custom_labels and settings are optional.
					ArrayList ss = (ArrayList)dictObj["spaceships"];
					// Each element is cast to an object dictionary, so a non-object entry throws
					// InvalidCastException.
					foreach(Dictionary<string,object> item in ss){
						SpaceShipData d = SpaceShipData.parseJSON(item);
						spaceships.Add(d);
					}
					ss = (ArrayList)dictObj["destroyed"];
					foreach(Dictionary<string,object> item in ss){
						SpaceShipData d = SpaceShipData.parseJSON(item);
						spaceships_destroyed.Add(d);
					}
					
					powerups_unlocked.Clear();
					ss = (ArrayList)dictObj["powerups"];
					foreach(object item in ss){
						powerups_unlocked.Add(int.Parse(item.ToString()));
					}
					
					// News is merged rather than cleared: an item whose id is already known is
					// skipped, so earlier copies are kept.
					if(dictObj.ContainsKey("news")){
						ss = (ArrayList)dictObj["news"];
						foreach(Dictionary<string,object> item in ss){
							NewsData n = NewsData.parseJSON(item);
							bool known = false;
							for(int i=0;i<news.Count;i++){
								if(news[i].id == n.id){
									known = true;
								}
							}
							if(!known){
								news.Add(n);
							}
						}
					}
					if(dictObj.ContainsKey("custom_labels") && dictObj["custom_labels"] != null){
						Dictionary<string,object> custom_labels = (Dictionary<string,object>)dictObj["custom_labels"];
						foreach(string id in custom_labels.Keys){
							if(custom_labels[id] != null){
								// Turns literal backslash-n sequences into real newlines, then
								// drops one space after each newline. For example, "a\\n b"
								// becomes "a", a newline, then "b".
								LocaleManager.setLiteral(id,custom_labels[id].ToString().Replace("\\n","\n").Replace("\n ","\n"));
							}
						}
						last_loaded_time = Time.realtimeSinceStartup;
					}

					if(dictObj.ContainsKey("settings") && dictObj["settings"] != null){
						Dictionary<string,object> newSettings = (Dictionary<string,object>)dictObj["settings"];
						// Keys missing from the new block disappear, including the two defaults
						// from init. Values that are not integers become 0: "1" gives 1, and "yes"
						// gives 0.
						settings.Clear();
						foreach(string id in newSettings.Keys){
							if(newSettings[id] != null){
								string tmp = newSettings[id].ToString();
								int val = 0;
								if(tmp != null){
									int.TryParse(tmp, out val);
								}
								settings[id] = val;
							}
						}
					}
					
					if(!is_cache){
						// Only live data moves lastdate, so a cached document never changes the
						// date sent with the next request.
						lastdate = dictObj["date"].ToString();
					}
					
					if (spaceshipDataLoaded != null) {
						spaceshipDataLoaded(is_cache);
					}
				}
			}catch(Exception e){
				Debug.Log("parse exception = "+e.Message+" "+e.StackTrace);
			}
		}else{
			Debug.Log("parse error");
		}
	}
	
	/// <summary>
	/// Rebuilds the ship list from local progress. For prize_for_all 1, saved local wins and losses
	/// replace the server counts. The ship's power-up unlocks once net wins reach
	/// victories_to_unlock_powerup. The ship counts as destroyed once net wins reach a positive
	/// victories_needed, and is then moved to the destroyed list only if it was in the saved alive
	/// list. For prize_for_all 2, the power-up unlocks only when net wins exceed the threshold and
	/// the player helped that ship, and the helped-destroyed counter goes up once per new power-up.
	/// Ships of any other type are kept as they are.
	/// </summary>
	public static void preCheckData(bool is_cache){
		List<SpaceShipData> ss = new List<SpaceShipData>();
		// Splitting an empty string gives one empty entry, so an empty saved list is never empty
		// here.
		List<string> alive = new List<string> (PlayerPrefs.GetString ("spaceshiplist_alive", string.Empty).Split (",".ToCharArray ()));

		List<int> localpowerups = new List<int> ();
		
		string pw = PlayerPrefs.GetString ("LocalPowerups", string.Empty);
		if(pw != string.Empty){
			string[] pw1 = pw.Split(",".ToCharArray());
			for(int i=0;i<pw1.Length;i++){
				// Empty entries are skipped, so stray commas in the saved list do no harm.
				if(pw1[i]!=string.Empty){
					localpowerups.Add(int.Parse(pw1[i]));
				}
			}
		}

		
		foreach(SpaceShipData s in spaceships){
			if(s.prize_for_all == 1){
				//always get local wins instead
				s.victories_current = PlayerPrefs.GetInt("ship_vict_"+s.id,0);
				s.looses_current = PlayerPrefs.GetInt("ship_lose_"+s.id,0);
				// Example: 8 wins and 2 losses against a threshold of 6 gives 6, which is enough
				// here. The prize_for_all 2 branch uses a strict greater-than and would need 7.
				if(s.powerup > 0 && s.victories_current - s.looses_current >= s.victories_to_unlock_powerup && !localpowerups.Contains(s.powerup)){
				localpowerups.Add(s.powerup);
				}
				if(s.victories_needed > 0 && s.victories_current - s.looses_current >= s.victories_needed){
					if(alive.Contains(""+s.id)){
						spaceships_destroyed.Add(s);
					}
				}else{
					ss.Add(s);
				}
			}else if(s.prize_for_all == 2){
				if(s.powerup > 0 && s.victories_current - s.looses_current > s.victories_to_unlock_powerup){
					if(PlayerPrefs.GetInt("SpaceShipHelped_"+s.id,0) > 0){
					if(!localpowerups.Contains(s.powerup)){
						PlayerPrefs.SetInt("SpaceShipsHelpedDestroyed",PlayerPrefs.GetInt("SpaceShipsHelpedDestroyed",0)+1);
						localpowerups.Add(s.powerup);
						}
					}
				}
			}else{
				ss.Add(s);
			}
		}
		// The new list leaves out destroyed ships and every prize_for_all 2 ship.
		spaceships = ss;
	
		// Saves the locally unlocked ids, then adds any that are missing into powerups_unlocked.
		PlayerPrefs.SetString ("LocalPowerups", Join(",",localpowerups.ToArray()));

		foreach(int id in localpowerups){
			if(!powerups_unlocked.Contains(id)){
				powerups_unlocked.Add(id);
			}
		}
	}
	
	/// <summary>
	/// Does nothing for cached data. For live data it stores the raw document, the ids now in
	/// spaceships, and lastdate. An empty ship list leaves the previously saved alive string in
	/// place.
	/// </summary>
	public static void saveCache(bool is_cache){
		if(!is_cache){
			if(cache_data != string.Empty){
				PlayerPrefs.SetString("spaceshiplist_cache",cache_data);
			}
			
			ss_alive.Clear();
			foreach(SpaceShipData s in spaceships){
				ss_alive.Add(s.id);
			}
			if(ss_alive.Count>0){
				PlayerPrefs.SetString("spaceshiplist_alive",Join(",",ss_alive.ToArray()));
			}
			PlayerPrefs.SetString("lastdate",lastdate);
		}
	}
	
	/// <summary>
	/// First step of reporting a result: asks the server for a key. The arguments are stored for
	/// the second step. The checksum covers id, user and current joined with no separators; for
	/// example, 14, "u" and 3 give "14u3" before the secret is appended.
	/// </summary>
	public static void startGameResultProcess(int id_spaceship, string user, int current, int result){
		id_spaceship_saved = id_spaceship;
		user_saved = user;
		current_saved = current;
		result_to_send = result;
		wc = new CookieAwareWebClient(m_container);
		wc.DownloadStringCompleted += startGameResultProcessComplete;
		uri = new System.Uri(ServerBaseURL+"getnewkey.php?id="+id_spaceship+"&user="+user+"&current="+current+"&chk="+CalculateCHK(string.Empty+id_spaceship+string.Empty+user+string.Empty+current));
		wc.DownloadStringAsync(uri);
	}
	
	/// <summary>
	/// On success the response body is taken as the key, and the second request sends the result
	/// with it. The checksum now covers id, user, current, result and key. A cancelled or failed
	/// first step ends the process without further action.
	/// </summary>
	private static void startGameResultProcessComplete(object sender, DownloadStringCompletedEventArgs e){
		try{
			if(!e.Cancelled && e.Error == null){ // test that no error has occurred
				key_saved = e.Result;
				wc = new CookieAwareWebClient(m_container);
				wc.DownloadStringCompleted += completeGameResultProcessComplete;
				uri = new System.Uri(ServerBaseURL+"gameresult.php?id="+id_spaceship_saved+"&user="+user_saved+"&current="+current_saved+"&result="+result_to_send+"&key="+key_saved+"&chk="+CalculateCHK(string.Empty+id_spaceship_saved+string.Empty+user_saved+string.Empty+current_saved+string.Empty+result_to_send+key_saved));
				wc.DownloadStringAsync(uri);
			}
		}catch(System.Net.WebException){
		}
	}
	
	private static void completeGameResultProcessComplete(object sender, DownloadStringCompletedEventArgs e){
		bool ok = false;
		try{
			if(!e.Cancelled && e.Error == null){ // test that no error has occurred
				// Only a body of exactly "1" counts as accepted. Any other body, an error or a
				// cancellation leaves ok false.
				if(e.Result == "1"){
					ok = true;
				}
			}else{
				ok = false;
			}
		}catch(System.Net.WebException){
			ok = false;
		}
	}

	/// <summary>
	/// Records a news id as read and reports it once; a repeated id returns before any request is
	/// made. The random key falls between 100000 and 999998, because Next's upper bound is
	/// exclusive.
	/// </summary>
	public static void increaseNewsCounter(int news_id){
		string read = PlayerPrefs.GetString("news_read",string.Empty);
		// An empty saved string splits into one empty entry, so the first id read, say 5, is
		// stored as ",5".
		string[] news = read.Split(",".ToCharArray());
		List<string> arr = new List<string>(news);
		
		if(!arr.Contains(""+news_id)){
			arr.Add(""+news_id);
		}else{
			return;
		}
		PlayerPrefs.SetString("news_read",Join(",",arr.ToArray()));
		System.Random r = new System.Random();
		int key = r.Next(100000,999999);

		wc = new CookieAwareWebClient(m_container);
		uri = new System.Uri(ServerBaseURL+"updatecount.php?id="+news_id+"&key="+key+"&chk="+CalculateCHK(string.Empty+news_id+string.Empty+key));
		wc.DownloadStringAsync(uri);
	}
	
	
	
	
	/// <summary>
	/// Appends the decrypted secret to the request values and hashes the result; the hash is sent
	/// as the chk parameter.
	/// </summary>
	private static String CalculateCHK(string data){
		return CalculateSHA1(data+EncDec.Decrypt(GlobalData.secret_key,GlobalData.secret_key2));
	}
	
	private static String CalculateSHA1(string text)
	{
		byte[] buffer = System.Text.Encoding.UTF8.GetBytes(text);
		System.Security.Cryptography.SHA1CryptoServiceProvider cryptoTransformSHA1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
		// Returns the digest as 40 lowercase hex characters, with the dashes from BitConverter
		// removed.
		return BitConverter.ToString( cryptoTransformSHA1.ComputeHash(buffer)).Replace("-", string.Empty).ToLower();
	}

	/// <summary>
	/// Joins the values with commas: {3,7} gives "3,7", and an empty array gives an empty string.
	/// </summary>
	public static string Join(string sep, int[] array){
		string result = string.Empty;
		for (int i=0; i<array.Length; i++ ){
			if (i>0) result += ",";
			result += array[i];
		}
		return result;
	}
	
	/// <summary>
	/// Same as the int version for strings; empty entries stay in place, so {"", "5"} gives ",5".
	/// </summary>
	public static string Join(string sep, string[] array){
		string result = string.Empty;
		for (int i=0; i<array.Length; i++ ){
			if (i>0) result += ",";
			result += array[i];
		}
		return result;
	}

}
