// Stand-in for UnityEngine.Texture and Texture2D: a size and a pixel grid; placeholders (art that isn't here)
// are opaque white. No image decoding: LoadImageIntoTexture reads only the size of a PNG or JPEG.
namespace UnityEngine
{
	public abstract class Texture : Object
	{
		internal int width_;
		internal int height_;

		public virtual int width
		{
			get { return width_; }
			set { width_ = value; }
		}

		public virtual int height
		{
			get { return height_; }
			set { height_ = value; }
		}
	}

	public sealed class Texture2D : Texture
	{
		internal Color[] pixels_;

		internal Texture2D() : this(100, 100)
		{
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			Resize(width, height);
		}

		internal void Resize(int width, int height)
		{
			width_ = width;
			height_ = height;
			pixels_ = new Color[width * height];
			for (int i = 0; i < pixels_.Length; i++)
			{
				pixels_[i] = Color.white;
			}
		}

		// Coordinates outside the texture are clamped, as with Unity's default wrap mode.
		public Color GetPixel(int x, int y)
		{
			if (width_ <= 0 || height_ <= 0)
			{
				return new Color(0f, 0f, 0f, 0f);
			}
			x = Mathf.Clamp(x, 0, width_ - 1);
			y = Mathf.Clamp(y, 0, height_ - 1);
			return pixels_[y * width_ + x];
		}
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		DXT1 = 10,
		DXT5 = 12
	}
}
