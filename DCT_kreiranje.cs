using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class DCT_kreiranje : MonoBehaviour 
{
	// Ob koncu sličice prebere zaslon in ga shrani v datoteko ss, ki jo DCT.NaloziSliko prebere.
	IEnumerator Start () 
	{
		yield return new WaitForEndOfFrame();
		Texture2D zaslon = new Texture2D(Screen.width, Screen.height);
		zaslon.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		zaslon.Apply();
		ShraniSliko(zaslon, Application.persistentDataPath + "/ss");
	}

	// Zrcalo DCT.NaloziSliko: glava (višina, širina po 16 bitov), nato za vsak 8x8 blok po stolpcih
	// blokov trije kanali (rdeč, zelen, moder), vsak kot DCT v cik-cak zaporedju.
	public void ShraniSliko(Texture2D slika, string path) {
		List<bool> biti = new List<bool> ();
		IntToBool (biti, slika.height, 16);
		IntToBool (biti, slika.width, 16);

		for (int i = 0; i < (slika.width + 7) / 8; i++) {
			for (int j = 0; j < (slika.height + 7) / 8; j++) {
				for (int kanal = 0; kanal < 3; kanal++) {
					int[,] blok = new int[8, 8];
					for (int m = 0; m < 8; m++) {
						for (int n = 0; n < 8; n++) {
							// slikovne točke zunaj slike so črne
							float vrednost = 0;
							if (i * 8 + m < slika.width && j * 8 + n < slika.height) {
								Color barva = slika.GetPixel (i * 8 + m, j * 8 + n);
								vrednost = kanal == 0 ? barva.r : kanal == 1 ? barva.g : barva.b;
							}
							blok [m, n] = (int)System.Math.Round (255 * vrednost) - 128;
						}
					}
					Kodiraj (biti, CikCak (DCT_algo (blok)));
				}
			}
		}
		//biti v bajte, v istem zaporedju kot jih BitArray bere
		byte[] fileData = new byte[(biti.Count + 7) / 8];
		new BitArray (biti.ToArray ()).CopyTo (fileData, 0);
		File.WriteAllBytes (path, fileData);
	}

	//DCT function, obratna od DCT.IDCT_algo
	private int[,] DCT_algo(int[,] vhod) {
		int[,] izhod = new int[8, 8];
		for (int u = 0; u < 8; u++) {
			for (int v = 0; v < 8; v++) {
				double faktor1 = u == 0 ? 1 / System.Math.Sqrt(2) : 1.0;
				double faktor2 = v == 0 ? 1 / System.Math.Sqrt(2) : 1.0;
				double g = 0;
				for (int x = 0; x < 8; x++) {
					for (int y = 0; y < 8; y++) {
						g += vhod[x, y] * System.Math.Cos((2 * x + 1) * u * System.Math.PI / 16) * System.Math.Cos((2 * y + 1) * v * System.Math.PI / 16);
					}
				}
				izhod[u, v] = (int)System.Math.Round(faktor1 * faktor2 / 4 * g);
			}
		}
		return izhod;
	}

	// Matriko 8x8 prebere v cik-cak zaporedju, v katerem jo DCT.unCikCak napolni: [vrstica, stolpec].
	private int[] CikCak(int[,] vhod) {
		int[] cc = new int[64];
		int k = 0;
		for (int diagonala = 0; diagonala < 15; diagonala++) {
			for (int t = 0; t <= diagonala; t++) {
				int vrstica = diagonala % 2 == 0 ? diagonala - t : t;
				int stolpec = diagonala - vrstica;
				if (vrstica < 8 && stolpec < 8) {
					cc[k++] = vhod[vrstica, stolpec];
				}
			}
		}
		return cc;
	}

	// Prvi koeficient z 11 biti (predznak in 10 bitov, največ 1023); ostali: 1 in vrednost, ali 0, število
	// ničel (6 bitov) in, če blok še ni končan, vrednost za njimi.
	private void Kodiraj(List<bool> biti, int[] cc) {
		biti.Add (cc [0] < 0);
		IntToBool (biti, System.Math.Min (System.Math.Abs (cc [0]), 1023), 10);
		for (int i = 1; i < 64; i++) {
			if (cc [i] != 0) {
				biti.Add (true);
			} else {
				int stNicel = 0;
				while (i + stNicel < 64 && cc [i + stNicel] == 0) {
					stNicel++;
				}
				biti.Add (false);
				IntToBool (biti, stNicel, 6);
				i += stNicel;
				if (i == 64) {
					break;
				}
			}
			ZapisiVrednost (biti, cc [i]);
		}
	}

	// 4 biti dolžine L, nato predznak in L-1 bitov velikosti
	private void ZapisiVrednost(List<bool> biti, int vrednost) {
		int velikost = System.Math.Abs (vrednost);
		int dolzina = 1;
		while ((velikost >> (dolzina - 1)) > 0) {
			dolzina++;
		}
		IntToBool (biti, dolzina, 4);
		biti.Add (vrednost < 0);
		IntToBool (biti, velikost, dolzina - 1);
	}

	// zapiše število z danim številom bitov, najpomembnejši bit prvi
	private void IntToBool(List<bool> biti, int vrednost, int dolzina) {
		for (int i = dolzina - 1; i >= 0; i--) {
			biti.Add (((vrednost >> i) & 1) == 1);
		}
	}
}
