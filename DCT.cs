using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class DCT : MonoBehaviour 
{
	public Color backgroundColor; 
	private bool Music;



	private static float hSliderValue;
	private GUISkin mySkin; 
	GUIStyle style1;
	GUIStyle style2;
	public Texture2D tekstura;
	private float deb;
	public Texture2D slika;
	public string ime;
	public string score;

	private bool a = true;

	static bool on_off = true; 
	void Start () 
	{
		style1 = new GUIStyle (); 
		style2 = new GUIStyle (); 
		hSliderValue = 5.0F;
		// Integer division comes first: a width of 1024 gives 51 * 1.5, so a font size of 76.
		style1.fontSize = (int)(Screen.width/20*1.5); 
		style2.fontSize = (int)(Screen.width/20*1.2); 
		style1.normal.textColor = Color.yellow;
		style2.normal.textColor = Color.red;
		// Before the first saved picture there is no file to read.
		if (File.Exists(Application.persistentDataPath + "/ss"))
			slika = NaloziSliko(Application.persistentDataPath + "/ss");
		ReadScores();

	}
	private void ReadScores()
	{
		if (PlayerPrefs.HasKey("score"))
		{
			ime = PlayerPrefs.GetString("ime");
			score = "" + PlayerPrefs.GetInt("score");
		}
		else
		{
			PlayerPrefs.SetString("ime", "Nejc");
			PlayerPrefs.SetInt("score", 310);
			// On first use this replaces any loaded image with a blank texture a third of the
			// screen in size.
			slika =new Texture2D(Screen.width/3, Screen.height/3);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),tekstura); 

		GUI.Label(new Rect(Screen.width/2-Screen.width/4,Screen.height/40, 100, 20),"Najboljsši rezultat:", style2);

		// Write the text to the middle of the screen.
		GUI.Label(new Rect(Screen.width/2-Screen.width/7,Screen.height/8, Screen.width/2, 20),ime, style1);
		GUI.Label(new Rect(Screen.width/2-Screen.width/5,Screen.height/3, Screen.width/2, Screen.height/2),slika);
		GUI.Label(new Rect(Screen.width/2-Screen.width/8,(float) (Screen.height*0.7), Screen.width/12, 20), score, style1);

		 if (GUI.Button(new Rect(Screen.width/2-Screen.width/10, Screen.height-Screen.height/8, Screen.width/10, Screen.height/10), "Meni")) 
		{
			Application.LoadLevel("menu_muzika2.0");
		}
		
	}
	public Texture2D NaloziSliko(string path) {

		//naložimo slike v tabelo bajtov
		byte[] fileData = File.ReadAllBytes(path);
		//v BitArray damo bajte, ki smo jih prebrali (ker znamo brati bite in ne bajte)
		System.Collections.BitArray bit = new System.Collections.BitArray (fileData);
		//v boolean kopiramo bite 
		bool[] bool_array = new bool[bit.Length];
		bit.CopyTo (bool_array, 0);

		//pretvori bite v desetiška števila
		int visinaSlike = BoolToInt (bool_array, 0, 16, true);
		int sirinaSlike = BoolToInt (bool_array, 16, 32, true);
		
		// The first stored 16-bit value is the height and the second the width.
		int sirina = sirinaSlike;
		int visina = visinaSlike;
		
		int sirinaOdst = 0;
		int visinaOdst = 0;
		// Pads both sides up to a multiple of 8 for whole blocks, e.g. 100 becomes 104 with
		// sirinaOdst 4.
		while (sirina % 8 != 0) {
			sirina++;
			sirinaOdst++;
		}
		while (visina % 8 != 0) {
			visina++;
			visinaOdst++;
		}
		
		
		//SKENIRAJ
		int[] vhod_zigZag = new int[64];
		// Block data starts right after the 32 header bits.
		int vhod_counter = 32;
		List<int[]> arrayYCbCr = new List<int[]> ();
		
		// ko še ni vse skenirano
		while (vhod_counter < bool_array.Length) {
			// če je še kaj podatkov v bool_array
			if ((bool_array.Length - vhod_counter) > 15) {
				//ponastavi podatke za prvi skener
				vhod_zigZag = new int[64];
				// First coefficient: 11 bits, the first being the sign.
				vhod_zigZag [0] = BoolToInt (bool_array, vhod_counter, vhod_counter + 11, false);
				vhod_counter += 11;
				for (int i = 1; i < 64; i++) {// skeniraj od 1 do 63
					// Flag 1: a 4-bit length, then a signed value of that length.
					if (bool_array [vhod_counter]) {
						vhod_counter++;
						// z E in F bite št povp cifer
						int povpCif = BoolToInt (bool_array, vhod_counter, vhod_counter + 4, true);
						vhod_counter += 4;
						// podatki
						vhod_zigZag [i] = BoolToInt (bool_array, vhod_counter, vhod_counter + povpCif, false);
						vhod_counter += povpCif;
					} else {
						// Flag 0: a 6-bit run of zeros. If the run fills the block the loop ends;
						// otherwise one value follows the zeros.
						vhod_counter++;
						// z 2, 3, 4, 5, 6 in 7 biti representiramo z 6 biti bitovni zapis ničel
						int stNicel = BoolToInt (bool_array, vhod_counter, vhod_counter + 6, true);
						vhod_counter += 6;
						// če je ostalo samo še toliko podatkov kolikor je še neskeniranih
						if (stNicel + i == 64) {
							// dodaj ostanek ničel
							for (; i < 64; i++) {
								vhod_zigZag [i] = 0;
							}
						} else {
							// dodaj ničle
							for (int z = 0; z < stNicel; z++) {
								vhod_zigZag [i + z] = 0;
							}
							// premakni counter
							i += stNicel;
							// z E in F bite št povp cifer
							int povpCif = BoolToInt (bool_array, vhod_counter, vhod_counter + 4, true);
							vhod_counter += 4;
							// podatki
							vhod_zigZag [i] = BoolToInt (bool_array, vhod_counter, vhod_counter + povpCif, false);
							vhod_counter += povpCif;
						}
					}
				}// konec FOR loopa
				arrayYCbCr.Add (vhod_zigZag);
			} else {
				break;
			}
		}// konec DEKODIRANJA !!!
		
		//dekodiranje zigzag, izstopiIDCT pa array za IDCT
		List<int[,]> izstopiIDCT = new List<int[,]> ();
		List<int[,]> Cr = new List<int[,]> ();
		List<int[,]> Cb = new List<int[,]> ();
		
		//za vsk 8x8 blok naredi IDCT algo
		for (int i = 0; i < arrayYCbCr.Count; i += 3) {
			List<int[,]> vhod = IDCT_algo(unCikCak(arrayYCbCr [i]), unCikCak(arrayYCbCr [i + 1]), unCikCak(arrayYCbCr [i + 2]));
			izstopiIDCT.Add (vhod[0]);
			Cr.Add (vhod[1]);
			Cb.Add (vhod[2]);
		}
		vhod_counter = 0;
		Texture2D l= new Texture2D (sirina, visina);
		//IZRIŠI SLIKO, ki smo jo dobili z DCT
		for (int i = 0; i < (sirina / 8); i++) {
			for (int j = 0; j < (visina / 8); j++) {
				if (vhod_counter >= arrayYCbCr.Count) {
					break;
				}
				for (int m = 0; m < 8; m++) {
					for (int n = 0; n < 8; n++) {
						//normalizacija v Y Cr Cb model normalizacija je prestavitev vrednosti med -128 +127	
						if ((Cb [vhod_counter] [m, n]+128)<0){
							Cb [vhod_counter] [m, n] =-128;						
						}
						if ((Cb [vhod_counter] [m, n]+128)>255){
							Cb [vhod_counter] [m, n] =127;						
						}
						if ((Cr [vhod_counter] [m, n]+128)<0){
							Cr [vhod_counter] [m, n] =-128;						
						}
						
						if ((Cr [vhod_counter] [m, n]+128)>255){
							Cr [vhod_counter] [m, n] =127;						
						}
						if ((izstopiIDCT [vhod_counter] [m, n]+128)<0){
							izstopiIDCT [vhod_counter] [m, n] =-128;						
						}
						if ((izstopiIDCT [vhod_counter] [m, n]+128)>255){
							izstopiIDCT [vhod_counter] [m, n] =127;						
						}
						// The first channel goes to red, Cr to green and Cb to blue.
						l.SetPixel (i * 8 + m, j * 8 + n, new Color ((float)(izstopiIDCT [vhod_counter] [m, n]+128) / 255, (float)(Cr[vhod_counter][m, n]+128) / 255, (float)(Cb[vhod_counter][m, n]+128) / 255));
						
					}
				}
				vhod_counter++;
			}
		}
		l.Apply();
		return l;
	}
	
	//IDCT function
	private List<int[,]> IDCT_algo(int[,] vhod_r, int[,] vhod_g, int[,] vhod_b) {
		int[,] izhod_r = new int[8, 8];
		int[,] izhod_g = new int[8, 8];
		int[,] izhod_b = new int[8, 8];
		
		double g_vr;
		double g_vg;
		double g_vb;
		double faktor1;
		double faktor2;
		
		int u, v;
		for (int x = 0; x < 8; x++) {
			for (int y = 0; y < 8; y++) {
				g_vr = 0;
				g_vg = 0;
				g_vb = 0;
				for (u = 0; u < 8; u++) {
					for (v = 0; v < 8; v++) {
						faktor1 = 1.0;
						faktor2 = 1.0;
						if (u == 0) faktor1 = 1 / System.Math.Sqrt(2);
						if (v == 0) faktor2 = 1 / System.Math.Sqrt(2);
						
						// Inverse 8x8 DCT with C(0) = 1/√2 and a 1/4 scale. The +128 offset is
						// added when drawing.
						g_vr += faktor1 * faktor2 / 4 * vhod_r[u, v] * System.Math.Cos((2 * x + 1) * u * System.Math.PI / 16) * System.Math.Cos((2 * y + 1) * v * System.Math.PI / 16);
						g_vg += faktor1 * faktor2 / 4 * vhod_g[u, v] * System.Math.Cos((2 * x + 1) * u * System.Math.PI / 16) * System.Math.Cos((2 * y + 1) * v * System.Math.PI / 16);
						g_vb += faktor1 * faktor2 / 4 * vhod_b[u, v] * System.Math.Cos((2 * x + 1) * u * System.Math.PI / 16) * System.Math.Cos((2 * y + 1) * v * System.Math.PI / 16);
					}
				}
				
				izhod_r[x, y] = (int)System.Math.Round(g_vr);
				izhod_g[x, y] = (int)System.Math.Round(g_vg);
				izhod_b[x, y] = (int)System.Math.Round(g_vb);
			}
		}
		List<int[,]> vrnemo = new List<int[,]> ();
		vrnemo.Add (izhod_r);
		vrnemo.Add (izhod_g);
		vrnemo.Add (izhod_b);
		return vrnemo;
	}
	//funkcija za DeCodiranja zigZag, s prebranimi podatki in ugankom narišemo matriko 8x8
	private int[,] unCikCak(int[] cc) {
		int smer = 1;
		
		int iX = 1;
		
		int iY = 0;

		int[,] izhod = new int[8, 8];
		// Row index first: cc[1] fills row 0, column 1, and the walk continues from there in
		// zigzag order.
		izhod [0, 0] = cc [0];
		izhod [0, 1] = cc [1];
		bool setDONE = false;
		
		for (int i = 2; i < 64; i++) {
			setDONE = false;
			if ((iY > 0 && iX > 0) && (iX < 7 && iY < 7)) {
				setDONE = true;
				iX += smer;
				iY -= smer;
			}
			if (iY == 0 && !setDONE) {
				setDONE = true;
				if (iX % 2 != 0) {
					iX -= 1;
					iY += 1;
					smer = -1;
					setDONE = true;
				} else {
					iX += 1;
					setDONE = true;
				}
			}
			if (iX == 0 && !setDONE) {
				setDONE = true;
				if (iY == 7) {
					iX+= 1;
				} else if (iY % 2 != 0) {
					iY+= 1;
				} else {
					iY -= 1;
					iX += 1;
					smer = 1;
				}
			}
			
			if (iY == 7 && iX != 0 && !setDONE) {
				setDONE = true;
				if (iX % 2 != 0) {
					iY -= 1;
					iX += 1;
					smer = 1;
				} else {
					iX += 1;
				}
			}
			
			if (iX == 7 && iY != 0 && !setDONE) {
				setDONE = true;
				if (iY % 2 != 0) {
					iY += 1;
				} else {
					iY += 1;
					iX -= 1;
					smer = -1;
				}
			}
			
			// Writes only positions that stay inside the 8x8 grid.
			if (iX < 8 && iY < 8) {
				izhod[iY, iX] = cc[i];
			}
		}
		return izhod;
	}

	/// <summary>
	/// Converts bits vhod[zac..konec) to an int, with the first bit as most significant. If dolzina
	/// is false, the first bit is a sign: it is cleared in vhod itself and the result negated, so
	/// bits 1,0,1,1 give -3.
	/// </summary>
	private int BoolToInt(bool[] vhod, int zac, int konec, bool dolzina) {
		//za pretvorbo bitov v desetiški sistem
		
		int prestavi = 1;
		
		//vsako bito ki ga gremo brat, dodamo v niz
		string podatki = string.Empty;

		if (!dolzina && vhod[zac]) {
			vhod[zac] = false;
			prestavi = -1;
		}

		//preberi od zac - konec
		for (int i = zac; i < konec; i++) {
			//sestavi niz binarnih vrednosti
			if (vhod[i]) {
				podatki += "1";
			}
			else {
				podatki += "0";
			}
		}
		
		//pretvori v decimalna števila
		return (System.Convert.ToInt32(podatki, 2) * prestavi);
	}

}
