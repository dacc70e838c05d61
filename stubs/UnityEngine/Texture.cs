// Part of the stand-in for the Unity engine: Texture, Texture2D and their enums (pixels are kept in memory, nothing is drawn).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Texture and Texture2D keep every texture's pixels in a Color32 array at 8 bits per channel
	/// whatever the format, unlike Unity, where the format decides which channels and what
	/// precision are stored.
	/// </summary>
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
	public enum TextureFormat
	{
		Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12,
		RGBA4444 = 13, BGRA32 = 14, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33,
		ETC_RGB4 = 34, ATC_RGB4 = 35, ATC_RGBA8 = 36,
	}

	public class Texture : Object
	{
		static int s_nextNativeId = 1;
		readonly int m_nativeId = s_nextNativeId++;
		protected int m_width;
		protected int m_height;

		public virtual int width { get { return m_width; } set { m_width = value; } }
		public virtual int height { get { return m_height; } set { m_height = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

		// A made-up handle, unique per texture; there is no graphics device.
		public int GetNativeTextureID() { return m_nativeId; }
	}

	public class Texture2D : Texture
	{
		Color32[] m_pixels;
		TextureFormat m_format;
		bool m_mipChain;
		// The texture these pixels belong to; a memberwise copy (Object.Instantiate) copies them before its first change.
		Texture2D m_pixelsOwner;

		void BeforeChange()
		{
			if (ReferenceEquals(m_pixelsOwner, this)) return;
			m_pixels = (Color32[])m_pixels.Clone();
			m_pixelsOwner = this;
		}

		// A blank 64x64 texture, for placeholders made by the stand-in's asset loading.
		Texture2D() : this(64, 64) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			m_width = Math.Max(0, width);
			m_height = Math.Max(0, height);
			m_format = format;
			m_mipChain = mipmap;
			m_pixels = new Color32[m_width * m_height];
			m_pixelsOwner = this;
		}

		public TextureFormat format { get { return m_format; } }
		public override int width { get { return m_width; } set { throw new InvalidOperationException("Texture2D width is read only; use Resize."); } }
		public override int height { get { return m_height; } set { throw new InvalidOperationException("Texture2D height is read only; use Resize."); } }

		void Fill(Color c) { BeforeChange(); Color32 c32 = c; for (int i = 0; i < m_pixels.Length; i++) m_pixels[i] = c32; }

		int Index(int x, int y)
		{
			// Out-of-range coordinates follow the wrap mode.
			if (m_width == 0 || m_height == 0) return -1;
			if (wrapMode == TextureWrapMode.Clamp)
			{
				x = Mathf.Clamp(x, 0, m_width - 1);
				y = Mathf.Clamp(y, 0, m_height - 1);
			}
			else
			{
				x = ((x % m_width) + m_width) % m_width;
				y = ((y % m_height) + m_height) % m_height;
			}
			return y * m_width + x;
		}

		public void SetPixel(int x, int y, Color color)
		{
			int i = Index(x, y);
			if (i < 0) return;
			BeforeChange();
			m_pixels[i] = color;
		}
		public Color GetPixel(int x, int y)
		{
			int i = Index(x, y);
			return i >= 0 ? (Color)m_pixels[i] : new Color(0f, 0f, 0f, 0f);
		}
		public Color[] GetPixels() { return GetPixels(0, 0, m_width, m_height); }
		/// <summary>
		/// The mip level is ignored and the full-size pixels come back, unlike Unity, which gives
		/// the smaller array of that level; SetPixels, GetPixels32 and SetPixels32 with a level
		/// ignore it the same way.
		/// </summary>
		public Color[] GetPixels(int miplevel) { return GetPixels(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var result = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					result[j * blockWidth + i] = GetPixel(x + i, y + j);
			return result;
		}
		public void SetPixels(Color[] colors) { SetPixels(0, 0, m_width, m_height, colors); }
		public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors == null || colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		public Color32[] GetPixels32() { return (Color32[])m_pixels.Clone(); }
		public Color32[] GetPixels32(int miplevel) { return GetPixels32(); }
		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length < m_pixels.Length) throw new ArgumentException("Array size must be at least width*height");
			BeforeChange();
			Array.Copy(colors, m_pixels, m_pixels.Length);
		}
		public void SetPixels32(Color32[] colors, int miplevel) { SetPixels32(colors); }

		// Nothing to upload: the pixels live only in memory.
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		public bool Resize(int width, int height)
		{
			m_width = Math.Max(0, width);
			m_height = Math.Max(0, height);
			m_pixels = new Color32[m_width * m_height];
			m_pixelsOwner = this;
			return true;
		}
		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			m_format = format;
			m_mipChain = hasMipMap;
			return Resize(width, height);
		}

		// Reads the size from PNG or JPEG data; the pixels themselves are not decoded and are left white.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageSize(data, out w, out h)) return false;
			Resize(w, h);
			Fill(Color.white);
			return true;
		}
		public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }

		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 24) return false;
			// PNG: signature, then the IHDR chunk with big-endian width and height.
			if (d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return w > 0 && h > 0;
			}
			// JPEG: walk the segments to a start-of-frame marker.
			if (d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					int marker = d[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return w > 0 && h > 0;
					}
					int len = (d[i + 2] << 8) | d[i + 3];
					i += 2 + len;
				}
			}
			return false;
		}
	}
}
