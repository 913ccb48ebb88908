/*
 * Registers the game's four scenes with the player, each as a builder that creates the objects and
 * sets the fields and textures their scripts read, and then hands the console to the player. The
 * order of registration is the scene index, so the menu, registered first, is scene 0, which
 * Player.Run loads at start. A builder runs again each time its scene is loaded.
 */
using System;
using UnityEngine;

// Zagon igre: štiri scene zgradi v kodi, kot bi jih hranile datoteke scen, in igralnik požene na
// standardnem vhodu in izhodu.
public static class Program
{
	/// <summary>
	/// Public so the tests can register the same scenes. AddScene appends, so this must run only
	/// once per process, or the four scenes are added a second time.
	/// </summary>
	public static void RegistrirajScene()
	{
		Player.AddScene("menu_muzika2.0", delegate
		{
			GameObject meni = new GameObject("Meni");
			meni.AddComponent<AudioSource>();
			testMenu menu = meni.AddComponent<testMenu>();
			menu.tekstura = new Texture2D(1, 1);
			menu.mySkin = new GUISkin();
			GameObject glasba = new GameObject("Muzika");
			glasba.AddComponent<AudioSource>();
			glasba.AddComponent<muzika>().target = menu;
		});
		Player.AddScene("nalaganje", delegate
		{
			new GameObject("Nalaganje").AddComponent<loading>().tekstura = new Texture2D(1, 1);
		});
		Player.AddScene("Scena1", delegate
		{
			GameObject smucar = new GameObject("Smucar");
			Rigidbody telo = smucar.AddComponent<Rigidbody>();
			smucar.AddComponent<Collider>();
			smucar.AddComponent<Animation>();
			ZaznavanjeTrka trk = smucar.AddComponent<ZaznavanjeTrka>();
			trk.cam1 = Kamera("Kamera1");
			trk.cam2 = Kamera("Kamera2");
			trk.FinishNapis = new GUIStyle();
			smucar.AddComponent<ludek>().rigid = telo;
			new GameObject("Terrain").AddComponent<Collider>();
			new GameObject("Drevo").AddComponent<Collider>();
			for (int i = 1; i <= 2; i++)
				Sprozilec("Cekin" + i, new GameObject("kovanec" + i)).AddComponent<kovanecpobran>();
			GameObject vratca = new GameObject("Vratca");
			// All six gate triggers share the one parent Vratca.
			for (int i = 1; i <= 6; i++)
				Sprozilec("Vratc" + i, vratca);
			Sprozilec("CiljnaCrta", new GameObject("Cilj")).tag = "Finish";
		});
		Player.AddScene("Scores_scena", delegate
		{
			new GameObject("Rezultati").AddComponent<DCT>().tekstura = new Texture2D(1, 1);
		});
	}

	static Camera Kamera(string ime)
	{
		Camera kamera = new GameObject(ime).AddComponent<Camera>();
		// The stub cameras draw only this colour, which the finish test expects to find in the
		// saved image.
		kamera.backgroundColor = new Color(0.5f, 0.75f, 1);
		return kamera;
	}

	// Sprožilec (trigger) z nadrejenim objektom, saj ZaznavanjeTrka bere starša vsakega sprožilca.
	static GameObject Sprozilec(string ime, GameObject stars)
	{
		GameObject sprozilec = new GameObject(ime);
		sprozilec.AddComponent<Collider>().isTrigger = true;
		sprozilec.transform.parent = stars.transform;
		return sprozilec;
	}

	public static void Main()
	{
		RegistrirajScene();
		Player.Run(Console.In, Console.Out);
	}
}
