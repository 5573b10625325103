using UnityEngine;
using System.Collections;

/// <summary>
/// News panel: one item with title, text, optional picture and an optional link button.
/// </summary>
public class NewsController : MonoBehaviour {
    public	UIScrollView scroll;
    public	UILabel labelDes;
    public	UILabel	labelTitle;
    public UILabel labelButton;
    public UISprite spriteButton;
    public GameObject backButton;
    public	UITexture	picture;

    string url;
    public Texture default_text;
    public Texture close_tex;

    bool visible;
    float time_show = 0.0f; 

	Vector3 scrollSpeed = new Vector3 (0, 200, 0);
	
	// Use this for initialization
	public	void Start () {
        visible = false;
	}
    /// <summary>
    /// Replaces the picture once the download finishes; until then, or if it fails, the previous
    /// texture stays.
    /// </summary>
    private IEnumerator loadImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
            picture.mainTexture = www.texture;
    }

    public	void setText(string title, string des, string u, bool has_pict, string pict_url, string button)
	{
        url = u;
        // An empty URL hides the link button. A null URL still shows it, but the click handler
        // ignores null.
        if (url == string.Empty)
        {
            spriteButton.gameObject.SetActive(false);
        }
        else
        {
           spriteButton.gameObject.SetActive(true);
        }

        labelDes.text = des;
        labelTitle.text = title;
        labelButton.text = button;
        // With a joystick attached, focus goes to the back button so the panel can be navigated
        // without touch.
        if (Input.GetJoystickNames().Length != 0)
            UICamera.selectedObject = backButton;
        // An older picture download still running must not overwrite this item's picture.
        StopAllCoroutines();
        if (has_pict) StartCoroutine(loadImage(pict_url));
        else picture.mainTexture = default_text;


	}

    // Update is called once per frame
    void Update()
    {
        if (Input.GetJoystickNames().Length != 0)
        {
            // Stick Y scrolls at up to 200 units per second, then is clamped so the content cannot
            // leave its bounds.
            scroll.MoveRelative(scrollSpeed * CustomInputManager.GetAxis("Y", 0) * Time.deltaTime);
            scroll.RestrictWithinBounds(true);
        }
    }

    void OnGUI()
    {
    }

    public void GoAheadButtonClicked()
    {
        if ((url != null) && (url != string.Empty)) Application.OpenURL(url);
    }
}
