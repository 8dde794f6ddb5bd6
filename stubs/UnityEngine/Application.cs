// Part of the stand-in for the game engine's scripting API: the running application (scenes, platform, quitting, screenshots).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		internal static string loadedLevelNameValue = "";

		/// <summary>
		/// This always reports Android, whereas Unity reports the platform that is actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get { return loadedLevelNameValue; } }

		public static void LoadLevel(string name) { Engine.pendingLoad = name; }

		public static void Quit()
		{
			EngineHost.quitRequested = true;
			Engine.BroadcastToActive("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static void OpenURL(string url)
		{
			EngineHost.openedURL = url;
			Debug.Log("OpenURL " + url);
		}

		public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }
		/// <summary>
		/// superSize is ignored and the file holds a blank image at screen size, whereas Unity
		/// saves the rendered frame at superSize times the screen size.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(EngineHost.DataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllBytes(path, BlankPng(Screen.width, Screen.height));
		}

		// A blank (black, opaque) RGB image of the given size in PNG form.
		static byte[] BlankPng(int width, int height)
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8; header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4];
			WriteInt(len, 0, data.Length);
			s.Write(len, 0, 4);
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			Array.Copy(data, 0, body, 4, data.Length);
			s.Write(body, 0, body.Length);
			byte[] crc = new byte[4];
			WriteInt(crc, 0, (int)Crc(body));
			s.Write(crc, 0, 4);
		}

		static uint Crc(byte[] data)
		{
			uint c = 0xffffffffu;
			foreach (byte b in data)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320u ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xffffffffu;
		}
	}
}
