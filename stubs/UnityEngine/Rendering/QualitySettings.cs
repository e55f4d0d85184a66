// Stand-in for the game engine's QualitySettings (level kept in memory) and ScreenCapture (writes a blank placeholder PNG).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public static class QualitySettings
	{
		internal const int DefaultLevel = 3;
		// Very Low, Low, Medium, High, Very High, Ultra.
		const int LevelCount = 6;
		static int _level = DefaultLevel;

		public static int GetQualityLevel() { return _level; }
		/// <summary>Sets the level, clamped to the known levels.</summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { _level = Mathf.Clamp(index, 0, LevelCount - 1); }
	}

	public static class ScreenCapture
	{
		/// <summary>Nothing is rendered: writes a black PNG of the screen's size times superSize at filename
		/// (a relative path is taken from the project folder, the parent of Application.dataPath), whose
		/// folder the caller has made.</summary>
		public static void CaptureScreenshot(string filename, int superSize = 1)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.dataPath, "..", filename);
			int scale = Math.Max(1, superSize);
			File.WriteAllBytes(path, BlankPng(Screen.width * scale, Screen.height * scale));
		}

		// A black 8-bit greyscale PNG: signature, IHDR, one zlib IDAT of zero rows, IEND.
		static byte[] BlankPng(int width, int height)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			PutInt(header, 0, width);
			PutInt(header, 4, height);
			header[8] = 8; // bit depth; colour type 0 (grey), default compression/filter/interlace
			Chunk(png, "IHDR", header);
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[width + 1]; // filter byte 0, then black pixels
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] body)
		{
			byte[] b = new byte[12 + body.Length];
			PutInt(b, 0, body.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Array.Copy(body, 0, b, 8, body.Length);
			PutInt(b, 8 + body.Length, (int)Crc(b, 4, 4 + body.Length));
			s.Write(b, 0, b.Length);
		}

		static void PutInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static uint Crc(byte[] b, int start, int count)
		{
			uint c = 0xFFFFFFFFu;
			for (int i = start; i < start + count; i++)
			{
				c ^= b[i];
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xFFFFFFFFu;
		}
	}
}
