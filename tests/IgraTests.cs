/*
 * Drives the whole game through Player.Run with text commands and checks the printed frames, the
 * saved preferences and the files. Igraj splits the output on each frame's scene line, so index 0
 * is the startup frame and index k is the frame shown after the k-th command, however many hidden
 * frames a wait ran before it. The constructors prepare the shared engine statics: the scenes are
 * registered once, and each test gets a fresh data folder.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Skripte in pogon si delijo statično stanje, zato testi ne tečejo vzporedno.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class IgraTests
{
	static IgraTests()
	{
		// AddScene appends to a static list, so registering in each instance would add the four
		// scenes again.
		Program.RegistrirajScene();
	}

	// Vsak test ima svojo mapo, ponovni zagon pa začne s svežimi zastavicami menija in uro.
	public IgraTests()
	{
		// A new temporary folder for each test, so PlayerPrefs.txt, ss and scores.txt are all
		// absent at start.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		testMenu.on_off = true;
		testMenu.Music = false;
	}

	// Požene igro z ukazi; vrne sličice, ki jih je izpisala: prva ob zagonu, nato ena za vsak ukaz.
	static string[] Igraj(params string[] ukazi)
	{
		ZaznavanjeTrka.TimerS = 0;
		ZaznavanjeTrka.TimerM = 0;
		StringWriter izhod = new StringWriter();
		Player.Run(new StringReader(string.Join("\n", ukazi)), izhod);
		return izhod.ToString().Split("scene ", StringSplitOptions.RemoveEmptyEntries);
	}

	static string Ura(string slicica)
	{
		// Returns the first label of the form minutes:seconds, or an empty string when the frame
		// has none.
		return Regex.Match(slicica, @"label \d+:\d+").Value;
	}

	[Fact]
	public void StartPrekoNalaganjaVSceno1()
	{
		// wait 0 runs no hidden frame, so s[2] and s[3] are the two frames right after the click's
		// frame.
		string[] s = Igraj("click Start", "wait 0", "wait 0");
		Assert.StartsWith("nalaganje", s[2]);
		Assert.Contains("label Nalagam... ", s[2]);
		Assert.StartsWith("Scena1", s[3]);
	}

	[Fact]
	public void DodatnoOpisNazajHighscore()
	{
		string[] s = Igraj("click Dodatno", "click Opis", "click Nazaj", "click Nazaj", "wait 0", "click Dodatno", "click Highscore", "wait 0");
		Assert.Contains("button Highscore", s[1]);
		Assert.Contains("box S smučarjem je potrebno peljati skozi vratca.", s[2]);
		Assert.Contains("button Opis", s[4]);
		Assert.DoesNotContain("button Opis", s[5]);
		Assert.Contains("button Start", s[5]);
		Assert.StartsWith("Scores_scena", s[8]);
		Assert.Contains("button Meni", s[8]);
		// Ob prvem zagonu slike ss še ni: zapiše se Nejc / 310 s prazno sliko.
		Assert.Contains("texture 160x106", s[8]);
		Assert.Equal(310, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void ZvokIzklopInVklop()
	{
		string[] s = Igraj("click Nastavitve", "click Zvok", "click Zvok Off", "wait 0", "click Zvok On", "wait 0");
		Assert.Contains("audio Meni off\naudio Muzika off", s[4]);
		Assert.Contains("audio Meni on\naudio Muzika on", s[6]);
	}

	[Fact]
	public void GrafikaNastaviKakovost()
	{
		string[] s = Igraj("click Nastavitve", "click Grafika", "click Medium", "click High", "click Low");
		Assert.Contains("quality Simple", s[3]);
		Assert.Contains("quality Fantastic", s[4]);
		Assert.Contains("quality Fastest", s[5]);
	}

	[Fact]
	public void MuteInGlasnostSeObZagonuMenijaVrneNa5()
	{
		// slide 8 sets the slider for the next frame only, because Player.Slide clears the value
		// once it has been read.
		string[] s = Igraj("click Mute", "wait 0", "slide 8", "wait 0", "click Dodatno", "click Highscore", "click Meni", "wait 0");
		Assert.Contains("toggle Mute on", s[1]);
		Assert.Contains("audio Meni muted\naudio Muzika muted", s[2]);
		Assert.Contains("volume 0.8", s[4]);
		Assert.Contains("slider 5", s[8]);
		Assert.Contains("volume 0.5", s[8]);
	}

	[Fact]
	public void GlasbaOstaneInSlediMeniju()
	{
		string[] s = Igraj("click Mute", "click Start", "wait 1");
		Assert.StartsWith("Scena1", s[3]);
		// Scena1's builder makes no Muzika, so this line shows that the music object survived the
		// load.
		Assert.Contains("audio Muzika muted", s[3]);
	}

	[Fact]
	public void IzhodKonca()
	{
		string[] s = Igraj("click Izhod", "click Start", "wait 1");
		// Izhod sets the quit flag, so Run reads no further command and prints only the startup
		// frame and the click's frame.
		Assert.Equal(2, s.Length);
	}

	[Fact]
	public void NagibIzbereAnimacijo()
	{
		string[] s = Igraj("click Start", "wait 1", "tilt -0.3", "tilt 0.3", "tilt 0.1");
		Assert.Contains("animation Smucar Levo", s[3]);
		Assert.Contains("animation Smucar Desno", s[4]);
		Assert.Contains("animation Smucar Smuca", s[5]);
		Assert.Contains("label X: -0.55", s[5]);
	}

	[Fact]
	public void UraTockeInRestart()
	{
		// 130 hidden frames of 0.1 s take the clock past 13 s, and 500 more add 50 s, which gives
		// the 0:1x and 1:0x readings.
		string[] s = Igraj("click Start", "wait 130", "touch Vratc1", "wait 500", "click Restart", "wait 0");
		Assert.Matches(@"label 0:1\d\n", Ura(s[2]) + "\n");
		Assert.Contains("label 2\n", s[3]);
		Assert.Matches(@"label 1:0\d", Ura(s[4]));
		Assert.Equal("label 0:00", Ura(s[6]));
		Assert.Contains("label 0\n", s[6]);
	}

	[Fact]
	public void KovanecIzgineInStejeSeleKoJeWaitNad2()
	{
		// The 30 hidden frames put 3 s between the two coin touches.
		string[] s = Igraj("click Start", "wait 1", "touch Cekin1", "wait 30", "touch Cekin2");
		Assert.Contains("label 0\n", s[3]);
		Assert.Null(GameObject.Find("kovanec1"));
		Assert.Null(GameObject.Find("Cekin2"));
		Assert.Contains("label 3\n", s[5]);
	}

	[Fact]
	public void VratcaPlacajoEnkrat()
	{
		string[] s = Igraj("click Start", "wait 1", "touch Vratc1", "touch Vratc1", "touch Vratc6");
		Assert.Contains("label 2\n", s[4]);
		Assert.Contains("label 4\n", s[5]);
	}

	[Fact]
	public void TrkUstaviCasYesInNo()
	{
		// Nagib natanko -0.15 ne zažene nove animacije, zato ostane Padec1 viden.
		string[] s = Igraj("click Start", "wait 1", "tilt -0.15", "touch Terrain", "touch Drevo", "wait 6", "wait 3",
			"click Yes", "wait 10", "touch Drevo", "wait 6", "click No", "wait 0");
		Assert.Contains("animation Smucar Smuca", s[4]);
		Assert.Contains("animation Smucar Padec1", s[5]);
		Assert.Contains("texture 480x320\ntexture 480x320\nlabel ...Try again?", s[6]);
		// Three more hidden frames leave the reading unchanged, so the clock stands still after
		// the crash.
		Assert.Equal(Ura(s[6]), Ura(s[7]));
		Assert.DoesNotContain("Try again", s[9]);
		// The clock restarts after Yes, and 10 frames of 0.1 s read as 0:01.
		Assert.Equal("label 0:01", Ura(s[9]));
		Assert.Contains("label ...Try again?", s[11]);
		Assert.StartsWith("menu_muzika2.0", s[13]);
	}

	[Fact]
	public void CiljShraniNajboljsiRezultatInSliko()
	{
		string[] s = Igraj("click Start", "wait 1", "wait 30", "touch CiljnaCrta", "click Menu", "click Dodatno", "click Highscore", "wait 0");
		Assert.Contains("label Finish", s[4]);
		Assert.Equal("Igralec", PlayerPrefs.GetString("ime"));
		int score = PlayerPrefs.GetInt("score");
		Assert.Contains("label Igralec\ntexture 480x320\nlabel " + score + "\n", s[8]);
		Texture2D slika = GameObject.Find("Rezultati").GetComponent<DCT>().slika;
		// Both corners decode to Kamera's background (0.5, 0.75, 1). The 0.005 tolerance covers
		// 8-bit rounding: for example, 0.75 becomes round(191.25) = 191 before coding.
		foreach (Color barva in new[] { slika.GetPixel(0, 0), slika.GetPixel(479, 319) })
		{
			Assert.Equal(0.5, barva.r, 0.005);
			Assert.Equal(0.75, barva.g, 0.005);
			Assert.Equal(1, barva.b, 0.005);
		}

		// Slabši čas ne zamenja najboljšega; brez ključa score se zapiše Nejc / 310 s prazno sliko.
		Igraj("click Start", "wait 1", "wait 60", "touch CiljnaCrta", "wait 1");
		Assert.Equal(score, PlayerPrefs.GetInt("score"));
		File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
		s = Igraj("click Dodatno", "click Highscore", "wait 0");
		Assert.Contains("texture 160x106", s[3]);
		Assert.Equal("Nejc", PlayerPrefs.GetString("ime"));
		Assert.Equal(310, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void ZapisSlikeSePrebereNazaj()
	{
		// Stranici nista večkratnik 8; levi zgornji blok je črn (meja 1023, niz ničel).
		Texture2D slika = new Texture2D(21, 13);
		// The black block's DC coefficient is 1/√2 · 1/√2 / 4 · 64 · (−128) = −1024, so Kodiraj
		// writes it at the 1023 limit, and its 63 zero coefficients form a single run.
		for (int x = 0; x < 21; x++)
			for (int y = 0; y < 13; y++)
				slika.SetPixel(x, y, x < 8 && y < 8 ? new Color(0, 0, 0) : new Color(x / 20f, y / 12f, (x * y % 7) / 6f));
		string pot = Path.Combine(Application.persistentDataPath, "ss");
		new DCT_kreiranje().ShraniSliko(slika, pot);
		Texture2D prebrana = new DCT().NaloziSliko(pot);
		// The sizes round up to whole 8×8 blocks: 21 becomes 24 and 13 becomes 16.
		Assert.Equal(24, prebrana.width);
		Assert.Equal(16, prebrana.height);
		for (int x = 0; x < 21; x++)
			for (int y = 0; y < 13; y++)
			{
				Assert.Equal(slika.GetPixel(x, y).r, prebrana.GetPixel(x, y).r, 0.02);
				Assert.Equal(slika.GetPixel(x, y).g, prebrana.GetPixel(x, y).g, 0.02);
				Assert.Equal(slika.GetPixel(x, y).b, prebrana.GetPixel(x, y).b, 0.02);
			}
		// The padding beyond the image was coded as black, so it reads back as 0.
		Assert.Equal(0, prebrana.GetPixel(23, 15).r, 0.02);
	}

	[Fact]
	public void PreveriScoreVrneMesto()
	{
		Igraj("click Start", "wait 1", "touch Vratc1", "touch Vratc2");
		ZaznavanjeTrka trk = GameObject.Find("Smucar").GetComponent<ZaznavanjeTrka>();
		string pot = Path.Combine(Application.persistentDataPath, "scores.txt");
		// The file is written after the run, so preveriScore reads these lines, each with a name
		// and a score separated by asterisks.
		File.WriteAllLines(pot, new[] { "Nejc*310*", "Ana*12*", "Igralec*3*", "Miha*2*" });
		Assert.Equal(2, trk.preveriScore());
		File.WriteAllLines(pot, new[] { "Nejc*310*", "Ana*12*" });
		Assert.Equal(99, trk.preveriScore());
	}
}
