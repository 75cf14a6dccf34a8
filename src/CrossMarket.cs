using UnityEngine;

public class CrossMarket : MonoBehaviour {

	public Texture[] tex;	//textures required
	public string[] links; //links for the textures
	public int num;	//num is the texture num....just to make sure it goes one after the other
	Rect jumpcarshooter;		//collider for the texture
	Rect socershoot;
	Rect text;
	public Texture currTex;	//current texture required
	string link;			//current link
	static bool show;	//toggle

	public GUIStyle crossMarketStyle;
	public GUIStyle crossMarketStyle1;
	private static CrossMarket instance = null;

	public static CrossMarket Instance
	{
		get {return instance;}
	}
	
	void Awake ()
	{
		instance = this;
	}

	void Start()
	{
		// Both sides use width, so the banner stays square. The label starts at 0.14 width, just
		// under the 0.15 button.
		float width = Screen.width;
		float height = Screen.height;
		jumpcarshooter = new Rect(width*0f, height*0f, width*0.15f ,width*0.15f); //how to show the texture
		text = new Rect(width*0f, height*0f+width*0.14f, width*0.15f ,width*0.04f);
		// The first banner appears after 2 seconds.
		Invoke("ShowAd",2);
	}
	public void ShowAd(){
		// The index is stored in PlayerPrefs, so the rotation carries over between sessions. With
		// 3 textures and a stored 5, this shows 2 and saves 3, which wraps to 0 next time. links
		// needs at least as many entries as tex.
		num = PlayerPrefs.GetInt("crossmarketNum",0);
		num = num % tex.Length;
		currTex = tex[num]; 		//get the current texture
		link = links[num]; 		//get the current link
		num ++;
		PlayerPrefs.SetInt("crossmarketNum",num);
		show = true;
	}
	public static void Hide(){
	  show =false;
	}
	void Update () 
	{

	}
	void OnGUI() 
	{
		if (show) 
		{
			if(GUI.Button(jumpcarshooter, currTex, crossMarketStyle))
			{
				Application.OpenURL(link);
				// A tap moves straight on to the next game.
				ShowAd();
			}
			GUI.Label(text, "More By", crossMarketStyle);
			GUI.Label(text, "Nimbus Studio", crossMarketStyle1);

		}
	}
}
