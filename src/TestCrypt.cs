/*
 * Startup diagnostic for Android. It decrypts a test value through a Java helper class, encrypts
 * the result again, logs device details, then builds a match-result JSON string and logs it in
 * encrypted form. Update does nothing.
 */
using UnityEngine;

public class TestCrypt : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("encdec1");
		AndroidJavaObject encdec = new AndroidJavaObject("com.melrotia.android.EncDec");
		Debug.Log("encdec2");
		
		string test = encdec.Call<string>("Decrypt", "YOUR_ENCRYPTION_KEY", "YOUR_ENCRYPTION_IV", "YOUR_ENCRYPTED_TEST_VALUE");
		
		Debug.Log("encdec3");
		Debug.Log("result = " + test);
		test = encdec.Call<string>("Encrypt", "YOUR_ENCRYPTION_KEY", "YOUR_ENCRYPTION_IV", test);
		Debug.Log("result = " + test);
		
		
		
		// Brand, model, device and manufacturer are read as static fields of the Java Build class.
		AndroidJavaClass Build = new AndroidJavaClass("android.os.Build"); 
		Debug.Log("brand=" + Build.GetStatic<string>("BRAND"));
		Debug.Log("model=" + Build.GetStatic<string>("MODEL"));
		Debug.Log("device=" + Build.GetStatic<string>("DEVICE"));
		Debug.Log("manuf=" + Build.GetStatic<string>("MANUFACTURER"));
		Debug.Log("device=" + SystemInfo.deviceModel + " model=" + SystemInfo.deviceName);
		
		//{"country":"USA","user_score":"10","alien_score":"3","match_length":"05:43","mobile_brand":"Apple","mobile_version":"5S"}
		string json2export = "{\"country\":\"USA\",\"user_score\":\"" +
			10 +
			"\",\"alien_score\":\"" +
			3 +
			"\",\"match_length\":\"00:" + 
			(GlobalData.DurationMinutes < 10 ? "0" : "") + GlobalData.DurationMinutes +
			":00\",\"mobile_brand\":\"" + 
			GlobalData.getDeviceInfo("BRAND") +
			"\",\"mobile_version\":\"" +
			GlobalData.getDeviceInfo("MODEL") +
			"\"}";
		
		Debug.Log(json2export);
		
		test = encdec.Call<string>("Encrypt", "YOUR_ENCRYPTION_KEY", "YOUR_ENCRYPTION_IV", json2export);
		
		Debug.Log("json enc = " + test);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
