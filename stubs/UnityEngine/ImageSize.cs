// Stand-in helper for WWW.LoadImageIntoTexture: reads the pixel size from a PNG or JPEG header.
namespace UnityEngine
{
	internal static class ImageSize
	{
		internal static bool TryRead(byte[] b, out int width, out int height)
		{
			width = 0;
			height = 0;
			// PNG: signature, then the IHDR chunk with width and height as big-endian ints at 16 and 20.
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 0x50 && b[2] == 0x4E && b[3] == 0x47)
			{
				width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				return width > 0 && height > 0;
			}
			// JPEG: walk the segments to a start-of-frame marker (C0..CF except C4, C8, CC).
			if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < b.Length)
				{
					if (b[i] != 0xFF)
					{
						return false;
					}
					int marker = b[i + 1];
					int length = (b[i + 2] << 8) | b[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						height = (b[i + 5] << 8) | b[i + 6];
						width = (b[i + 7] << 8) | b[i + 8];
						return width > 0 && height > 0;
					}
					i += 2 + length;
				}
			}
			return false;
		}
	}
}
