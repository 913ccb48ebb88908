/*
 * Runs one skiing run: it keeps the race timer and the score, reacts to collisions and triggers,
 * and draws the in-game screens. Update advances the minute:second timer, held in static fields,
 * until a crash sets trk. A crash snapshots two cameras, sets trk and freezes time. Reaching the
 * finish sets fin, freezes time and may store a new best score. Coins and gates raise tocke. OnGUI
 * reads fin, trk and dct to pick which screen to draw. Restart and retry reload the scene and
 * clear the timers, which stay at their old values across a reload because they are static.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class ZaznavanjeTrka:MonoBehaviour{
	[System.NonSerialized]
	public static bool fin;
	[System.NonSerialized]
	public static bool trk;
	/// <summary>
	/// Latches the first crash, so a second collision does not repeat the crash sequence.
	/// </summary>
	bool ss;
	/// <summary>
	/// Set on finish; until it is set, the Restart and Menu buttons on the finish screen are not
	/// drawn.
	/// </summary>
	bool dct;
	[System.NonSerialized]
	public static float TimerS;
	[System.NonSerialized]
	public static int TimerM;
	int tocke=0;
	
	public GUIStyle FinishNapis;
	
	RenderTexture textureee1;
	RenderTexture textureee2;
	public Camera cam1;
	public Camera cam2;
	
	/// <summary>
	/// Counts up each frame by the truncated TimerS value. A coin is collected only when this is
	/// above 2.
	/// </summary>
	int wait=0;
	int wait2=0;
	
	[System.NonSerialized]
	public static object ime_string;
	
	
	/// <summary>
	/// One flag per gate, in the order Vratc1 to Vratc6. A value of 1 means the gate's 2 points
	/// have not yet been awarded.
	/// </summary>
	UnityScript.Lang.Array vratca = new UnityScript.Lang.Array();
	
	/// <summary>
	/// Seconds roll over into minutes at 60. For example, 59.98 plus 0.03 gives 60.01, which resets
	/// to 0 and adds one minute, so the extra 0.01 is lost.
	/// </summary>
	public void Update(){
		if(!trk){
		TimerS+=Time.deltaTime;
		if (TimerS>=60){
			TimerS=0;
			TimerM++;
		}}
		// With TimerS at 1.2, wait goes 0, 1, 2, 3 over three frames. Below one second it stays at
		// 0.
		wait=(int)(wait+TimerS);
		wait2=(int)(wait2+TimerS);
	}	
	
	/// <summary>
	/// Reads at most five lines, each holding a number between its first and last '*'. It returns
	/// the index of the first line whose number is lower than tocke, or 99 if there is none or the
	/// file ends early.
	/// </summary>
	public int preveriScore(){
	using System.IO.StreamReader sr = System.IO.File.OpenText(
				Application.persistentDataPath+"/scores.txt");

	string line = null;
	for(int i=0; i<5; i++){
	line=sr.ReadLine();
	if (line==null){
		break;
	}
	if (tocke > int.Parse(line.Substring(line.IndexOf("*")+1,line.LastIndexOf("*")-line.IndexOf("*")-1))){
		return i;
		}
	}
		return 99;
	}
	public GUIStyle Napis;
	void OnGUI () {
					
			
			if (fin)
			{
				GUI.Label(new Rect(0,0,Screen.width,Screen.height),"Finish", FinishNapis);
				if(dct)
				{ 
					if(GUI.Button(new Rect(Screen.width / 2  - Screen.width / 10,Screen.height / 2+Screen.height / 10,50 , 30),"Restart"))
					{  
						Application.LoadLevel(Application.loadedLevel);
						TimerS=0;
						TimerM=0;
						tocke=0;
						
						dct=false;
						upocasniCas(1);
					}
					
					if(GUI.Button(new Rect(Screen.width / 2  + Screen.width / 20,Screen.height / 2+Screen.height / 10,50 , 30),"Menu"))
						Application.LoadLevel ("menu_muzika2.0");
				}
				
				}
			if (trk)
			{
				GUI.DrawTexture(new Rect(Screen.width/100, Screen.height/100, Screen.width/2, Screen.height/2), textureee1,ScaleMode.ScaleToFit);
				
				GUI.DrawTexture(new Rect(Screen.width-Screen.width/100-Screen.width/2, Screen.height-Screen.height/100-Screen.height/2, Screen.width/2, Screen.height/2), textureee2,ScaleMode.ScaleToFit);
				GUI.Label(new Rect(0,0,Screen.width,Screen.height),"...Try again?", FinishNapis);
				if(GUI.Button(new Rect(Screen.width / 2  - Screen.width / 20,Screen.height / 2+Screen.height / 10,50 , 30),"Yes"))
				{ 
					Application.LoadLevel(Application.loadedLevel);
					TimerS=0;
					TimerM=0;
					tocke=0;
					
					dct=false;
					upocasniCas(1);
				}
				
				if(GUI.Button(new Rect(Screen.width / 2  + Screen.width / 20,Screen.height / 2+Screen.height / 10,50 , 30),"No"))
					Application.LoadLevel ("menu_muzika2.0");
			}
			GUI.BeginGroup(new Rect(0, 0 , Screen.width/5.5f, Screen.height/ 4)); 
			 		// Pads the seconds to two digits. For example, TimerM=1 and TimerS=7.4 shows
			 		// "1:07".
			 		if (Mathf.FloorToInt(TimerS)>9)
					GUI.Label(new Rect(0,0,Screen.width,Screen.height),TimerM+":"+(Mathf.FloorToInt(TimerS)), Napis);
					else
					GUI.Label(new Rect(0,0,Screen.width,Screen.height),TimerM+":0"+(Mathf.FloorToInt(TimerS)), Napis);
			
			 		
			 		GUI.Label(new Rect(0,60,60,60),""+tocke, Napis);
			         
			   GUI.EndGroup();
			
			    // Restart is always drawn. Time scale is set back to 1 because a crash or the
			    // finish sets it to 0.
			    if(GUI.Button(new Rect(Screen.width-70,Screen.height-70,60 , 60),"Restart"))
			    { 
			    	Application.LoadLevel (Application.loadedLevel);
			    	TimerS=0;
					TimerM=0;
					tocke=0;
					
					dct=false;
					upocasniCas(1);
			    }    	
	}

	/// <summary>
	/// Every object except the one named Terrain counts as a crash. The 0.5 s wait lets the fall
	/// animation play before the snapshots and the freeze.
	/// </summary>
	IEnumerator OnCollisionEnter(Collision collision) {
		if(collision.gameObject.name!=("Terrain")&&!ss)
		{
			
			ss=true;
			animation.CrossFade("Padec1");
			
			yield return new WaitForSeconds(0.5f);
			DisplaySS();
			trk=true;
			upocasniCas(0);
		}
		
	}
	
	IEnumerator OnTriggerEnter(Collider col) {
		if (col.tag == "Finish")
		{
			fin=true;
			yield return 1;
			upocasniCas(0);
			// The score is elapsed seconds minus points, so lower is better. For example, 1:30
			// with 12 points gives 90 - 12 = 78.
			float sc=(TimerM*60)+TimerS-tocke;
		
			// A new best is stored, truncated to an int, when no score exists or the new one is
			// lower. dct becomes true in both cases.
			if (!PlayerPrefs.HasKey("score") || sc<PlayerPrefs.GetInt("score"))
			{
				GameObject dctObject = new GameObject("dctObjc");
				dctObject.AddComponent("DCT_kreiranje");
				PlayerPrefs.SetInt("score",(int)sc);
				PlayerPrefs.SetString("ime","Igralec");
				
				dct=true;
				
			}
			else dct=true;
		}
	
	 	// Coins are matched on the parent object's name, and the parent is the object destroyed.
	 	if(col.transform.parent.gameObject.name.Contains("kovanec") && wait>2)
     	{
     		tocke+=3;
	    	Destroy(col.transform.parent.gameObject);
	    	wait=0;
     	}
	    
	    // Each gate pays 2 points once, after which its flag is cleared.
	    if(col.transform.gameObject.name.Contains("Vratc1") && Equals(vratca[0],1))
		{
			tocke+=2;
			vratca[0]=0;
		}
		if(col.transform.gameObject.name.Contains("Vratc2") && Equals(vratca[1],1))
		{
			tocke+=2;
			vratca[1]=0;
		}
		if(col.transform.gameObject.name.Contains("Vratc3") && Equals(vratca[2],1))
		{
			tocke+=2;
			vratca[2]=0;
		}
		if(col.transform.gameObject.name.Contains("Vratc4") && Equals(vratca[3],1))
		{
			tocke+=2;
			vratca[3]=0;
		}
		if(col.transform.gameObject.name.Contains("Vratc5") && Equals(vratca[4],1))
		{
			tocke+=2;
			vratca[4]=0;
		}
		if(col.transform.gameObject.name.Contains("Vratc6") && Equals(vratca[5],1))
		{
			tocke+=2;
			vratca[5]=0;
		}
		
	}	
			
		
	
	public void  upocasniCas(float x){
		Time.timeScale = x;
	}
			
	public void DisplaySS() {
    // Two screen-sized 32-bit textures receive one render from each camera. Clearing targetTexture
    // afterwards sends the cameras back to drawing on screen.
    textureee1 = new RenderTexture(Screen.width, Screen.height, 32, RenderTextureFormat.ARGB32);
    textureee2 = new RenderTexture(Screen.width, Screen.height, 32, RenderTextureFormat.ARGB32);
    RenderTexture.active = textureee1;
	cam1.targetTexture = textureee1;
    cam1.Render();
    cam1.targetTexture = null;

    RenderTexture.active = textureee2;
    cam2.targetTexture = textureee2;
    cam2.Render();
    cam2.targetTexture = null;

    RenderTexture.active = null;
 
	}
	
	/// <summary>
	/// Sets up the initial state: all flags false, all six gate flags at 1, and a red 50-point
	/// label style for the timer and score.
	/// </summary>
	void Main () {
	tocke=0;
	fin=false;
	ss=false;
	trk=false;
	dct=false;
	vratca[0]=1;
	vratca[1]=1;
	vratca[2]=1;
	vratca[3]=1;
	vratca[4]=1;
	vratca[5]=1;
	this.Napis = new GUIStyle();
    this.Napis.normal.textColor = Color.red;
    this.Napis.fontSize = 50;
	}
}
