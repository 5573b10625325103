using UnityEngine;

public class AlineacioPlayer : MonoBehaviour 
{
	private UISprite face;
	private UILabel name;
	private UISprite power;
	private AlineacioController ac;
	private UIWidget widget;

	/// <summary>
	/// Inicialitza les variables
	/// </summary>
	private void Awake ()
	{
		widget = gameObject.GetComponent<UIWidget>();
		// This object must sit two levels below the AlineacioController.
		ac = transform.parent.parent.gameObject.GetComponent<AlineacioController>();
		face = transform.FindChild("_sFace").GetComponent<UISprite>();
		name = transform.FindChild("_sFace/_sPastilla/_lName").GetComponent<UILabel>();
		power = transform.FindChild("_sPower").GetComponent<UISprite>();
	}

	/// <summary>
	/// Modifica els valors del personatge
	/// </summary>
	/// <param name="_face">Sprite de la cara</param>
	/// <param name="_name">Nom del jugador</param>
	/// <param name="_power">Sprite del poder</param>
	public void SetPlayer(string _face, string _name, string _power, bool hasPower)
	{
		face.spriteName = _face;
		name.text = _name;
		power.spriteName = _power;

		if(hasPower == true)
		{
			power.alpha = 1f;
			power.color = Color.white;
		}else{
			// Locked powers are drawn at half alpha with a grey tint.
			power.alpha = 0.5f;
			power.color = new Color(0.6f,0.6f,0.6f,0.5f);
		}

	}

	private void OnClick()
	{
		// The clicked object's name must carry the same slot number the controller parsed in
		// Awake.
		string number = GlobalData.getNumber(UICamera.selectedObject.name);
		ac.showInfo(int.Parse(number));
	}
}
