// Stand-in for the Unity engine: values, textures, the screen and the immediate-mode GUI, which records what
// it draws for the player (Player.cs) to show as text.
namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color red => new Color(1, 0, 0);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color blue => new Color(0, 0, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Vector3
	{
		public float x;
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public enum ScaleMode { ScaleToFit }

	public enum RenderTextureFormat { ARGB32 }

	public enum QualityLevel { Fastest = 0, Simple = 2, Fantastic = 5 }

	public class Texture : Object
	{
		public int width, height;
		internal Color[] pixels;

		internal Texture(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height)
		{
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[y * width + x] = color;
		}

		/// <summary>
		/// Out-of-range coordinates index the array directly and can throw here, unlike Unity,
		/// which clamps or repeats them according to the wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y)
		{
			return pixels[y * width + x];
		}

		/// <summary>
		/// Empty in this stub, whereas in Unity Apply uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply()
		{
		}

		// Copies from RenderTexture.active, else from the screen.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Texture from = (Texture)RenderTexture.active ?? Screen.image;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					pixels[(destY + y) * width + destX + x] = from.pixels[((int)source.y + y) * from.width + (int)source.x + x];
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : base(width, height)
		{
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed sizes that can be assigned in this stub, unlike Unity's, which report
		/// the real display.
		/// </summary>
		public static int width = 480, height = 320;
		static Texture2D screen;

		// What the cameras without a target render to.
		internal static Texture2D image
		{
			get
			{
				if (screen == null || screen.width != width || screen.height != height)
					screen = new Texture2D(width, height);
				return screen;
			}
		}
	}

	public class GUISkin : Object
	{
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public static GUIStyle none => new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Player.Draw("label " + text);
		}

		public static void Label(Rect position, Texture image)
		{
			Player.Draw(image);
		}

		public static bool Button(Rect position, string text)
		{
			Player.Draw("button " + text);
			return Player.Press(text);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			value ^= Player.Press(text);
			Player.Draw("toggle " + text + (value ? " on" : " off"));
			return value;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			value = System.Math.Clamp(Player.Slide() ?? value, leftValue, rightValue);
			Player.Draw("slider " + value);
			return value;
		}

		public static void Box(Rect position, string text)
		{
			Player.Draw("box " + text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Player.Draw(image);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			Player.Draw(image);
		}

		/// <summary>
		/// Both are empty here, so groups neither offset nor clip their contents as they do in
		/// Unity.
		/// </summary>
		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}
	}
}
