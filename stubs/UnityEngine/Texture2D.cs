// Stands in for Unity's Texture2D: a pixel array (row 0 at the bottom) that reads and writes real PNG files.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public int anisoLevel { get; set; } = 1;
		public float mipMapBias { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		readonly TextureFormat format;

		/// <summary>
		/// mipChain is ignored here, while Unity would allocate mipmap levels for the texture.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			format = textureFormat;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		/// <summary>
		/// Does nothing here, as pixels are read straight from the array; in Unity, SetPixel
		/// changes reach rendering only after Apply.
		/// </summary>
		public void Apply() { }

		// Copies from the screen, which holds only the colour the last camera render cleared it to.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Camera.screen);
		}
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }

		public byte[] EncodeToPNG()
		{
			bool alpha = format != TextureFormat.RGB24;
			int bpp = alpha ? 4 : 3, stride = width * bpp + 1;
			var raw = new byte[stride * height];
			for (int row = 0; row < height; row++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[(height - 1 - row) * width + x];
					int o = row * stride + 1 + x * bpp;
					raw[o] = c.r; raw[o + 1] = c.g; raw[o + 2] = c.b;
					if (alpha) raw[o + 3] = c.a;
				}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			BigEndian(ihdr, 0, width);
			BigEndian(ihdr, 4, height);
			ihdr[8] = 8;
			ihdr[9] = (byte)(alpha ? 6 : 2);
			Chunk(png, "IHDR", ihdr);
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Reads 8-bit RGB or RGBA non-interlaced PNGs and resizes the texture to the image, as Unity does.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 33 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			int w = 0, h = 0, colorType = 0;
			var idat = new MemoryStream();
			for (int p = 8; p + 8 <= data.Length;)
			{
				int len = ReadBigEndian(data, p);
				string type = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
				if (type == "IHDR")
				{
					w = ReadBigEndian(data, p + 8);
					h = ReadBigEndian(data, p + 12);
					colorType = data[p + 17];
					if (data[p + 16] != 8 || (colorType != 2 && colorType != 6) || data[p + 20] != 0) return false;
				}
				else if (type == "IDAT") idat.Write(data, p + 8, len);
				p += 12 + len;
			}
			int bpp = colorType == 6 ? 4 : 3, stride = w * bpp;
			var raw = new MemoryStream();
			idat.Position = 0;
			using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw);
			byte[] r = raw.ToArray();
			if (r.Length < (stride + 1) * h) return false;
			var prev = new byte[stride];
			var cur = new byte[stride];
			var result = new Color[w * h];
			for (int row = 0; row < h; row++)
			{
				int filter = r[row * (stride + 1)];
				for (int i = 0; i < stride; i++)
				{
					int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
					int v = r[row * (stride + 1) + 1 + i];
					if (filter == 1) v += a;
					else if (filter == 2) v += b;
					else if (filter == 3) v += (a + b) / 2;
					else if (filter == 4) { int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c); v += pa <= pb && pa <= pc ? a : pb <= pc ? b : c; }
					cur[i] = (byte)v;
				}
				for (int x = 0; x < w; x++)
					result[(h - 1 - row) * w + x] = new Color32(cur[x * bpp], cur[x * bpp + 1], cur[x * bpp + 2], bpp == 4 ? cur[x * bpp + 3] : (byte)255);
				byte[] t = prev; prev = cur; cur = t;
			}
			// The format stays as constructed, unlike Unity, which switches a texture loaded from
			// PNG to ARGB32, so an RGB24 texture here still encodes without alpha.
			width = w;
			height = h;
			pixels = result;
			return true;
		}

		static void Chunk(Stream s, string type, byte[] body)
		{
			var head = new byte[8];
			BigEndian(head, 0, body.Length);
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			var all = new byte[4 + body.Length];
			Array.Copy(head, 4, all, 0, 4);
			Array.Copy(body, 0, all, 4, body.Length);
			var crc = new byte[4];
			BigEndian(crc, 0, (int)Crc32.Compute(all, 0, all.Length));
			s.Write(head, 0, 8);
			s.Write(body, 0, body.Length);
			s.Write(crc, 0, 4);
		}

		static void BigEndian(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static int ReadBigEndian(byte[] b, int o) => (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3];
	}

	static class Crc32
	{
		static readonly uint[] table = MakeTable();
		static uint[] MakeTable()
		{
			var t = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				t[n] = c;
			}
			return t;
		}
		internal static uint Compute(byte[] data, int offset, int count)
		{
			uint c = 0xFFFFFFFFu;
			for (int i = offset; i < offset + count; i++) c = table[(c ^ data[i]) & 0xFF] ^ (c >> 8);
			return c ^ 0xFFFFFFFFu;
		}
	}
}
