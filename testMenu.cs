/*
 * Draws the main menu with IMGUI. The UI to UI5 flags choose which panel is shown: main,
 * sub-menus, description, sound or graphics. Static fields hold the mute, sound on/off and volume
 * settings so other scripts can read them. Update applies those settings to this object's
 * AudioSource and to the global listener volume.
 */
using UnityEngine;
[System.Serializable]
public class testMenu:MonoBehaviour
{
	
	public bool a = true;
	
    public bool UI;
    public bool UI1;
    public bool UI2;
    public bool UI3;
    public bool UI4;
    public bool UI5;
	[System.NonSerialized]
	static public float hSliderValue;

	[System.NonSerialized]
	static public Color backgroundColor;
	
	[System.NonSerialized]
	static public bool on_off=true;
	[System.NonSerialized]
	static public bool Music; 
	public GUISkin mySkin;
	
	public Texture2D tekstura;
	
	void Start () {
	    // Sets the slider's start value to 5, which gives a listener volume of 0.5.
	    hSliderValue=5;
	}

	
	void Update () {
		if (Music){
			audio.mute=true;
		}
		if (Music==false)
		audio.mute=false;
		
		// Maps the 0 to 10 slider onto the 0 to 1 listener volume.
		AudioListener.volume = hSliderValue/10;
		
		if(on_off){
			audio.enabled = true;
		}
		if(on_off==false){
			audio.enabled=false;
		}
	}
	
	void OnGUI()
	{
		// Buttons are centred horizontally, with each row offset by a fraction of the screen
		// height. For example, with sh=720 and oh=70 the base y is 325, and sh/-3 uses integer
		// division to give -240, so the top row is at 85.
		int sw=Screen.width;
		int sh=Screen.height;
		int ow=300;
		int oh=70;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tekstura);
	    GUI.skin = mySkin;
		
		// The main panel shows only while neither Nastavitve (UI) nor Dodatno (UI3) is open. Each
		// Nazaj button clears its own flag to return one level up.
		if (UI==false && UI3==false)
		{
			Music=GUI.Toggle(new Rect((sw-ow)/2,(sh-oh)/2+sh/2.5f, ow, oh),Music, "Mute");
			if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/-3, ow, oh),"Start"))
				Application.LoadLevel("nalaganje");
			
			if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/-6, ow, oh),"Dodatno"))
		    UI3=true;
		
			if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2, ow, oh),"Nastavitve"))	
		    UI=true;
			
			if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/6, ow, oh),"Izhod"))
				Application.Quit();
			
			hSliderValue = GUI.HorizontalSlider(new Rect((sw-ow)/2, (sh-oh)/2+sh/3, ow, oh), hSliderValue, 0, 10);
			
		}
		
		if (UI3 && UI4==false && UI5==false)
		{
			if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/-3, ow, oh),"Opis"))	
		    UI4=true;
			
			if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/-6, ow, oh),"Highscore"))		
			Application.LoadLevel ("Scores_scena");
		
			if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2, ow, oh),"Nazaj"))		
		    UI3=false;
		}
		
		if(UI4){
			string opis="S smučarjem je potrebno peljati skozi vratca.\nPri tem je potrebno pobrati čimveč cekinov.\nZa zgrešena vratca je kazen in sicer odbitek točk.\n Uživajte!!";
			GUI.Box(new Rect((sw-ow)/2, (sh-oh)/2+sh/-3, ow, oh*4),opis);
			if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/9, ow, oh),"Nazaj"))		
		    UI4=false;
			}
		
		
		 if(UI && UI1==false && UI2==false)
		 {
		    if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/-3, ow, oh),"Zvok"))
		    UI1=true;
		
		    if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/-6, ow, oh),"Grafika"))
		    UI2=true;
	
		    if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2, ow, oh),"Nazaj"))
		    UI=false;
		 }
		
		if(UI1){
		    if(GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/-3, ow, oh),"Zvok On"))	
		    on_off=true;
		    if(GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/-6, ow, oh),"Zvok Off"))	
		    on_off=false;
		    if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2, ow, oh),"Nazaj"))
		    UI1=false;
		  }
		
		if(UI2){
		    if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/-3, ow, oh),"Low"))
		  	QualitySettings.currentLevel=QualityLevel.Fastest;
	      
		    if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/-6, ow, oh),"Medium"))
		  	QualitySettings.currentLevel=QualityLevel.Simple;

		    if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2, ow, oh),"High"))
		  	QualitySettings.currentLevel=QualityLevel.Fantastic;

		    if (GUI.Button(new Rect((sw-ow)/2, (sh-oh)/2+sh/6, ow, oh),"Nazaj"))
		    UI2=false;
		 }
		}
	
	void Main () {
	}
}
