// Stand-in for UnityEngine.TextAsset: the contents of a text or binary file under Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] bytes_ = new byte[0];

		public TextAsset()
		{
		}

		public TextAsset(string text)
		{
			bytes_ = System.Text.Encoding.UTF8.GetBytes(text);
		}

		internal TextAsset(byte[] bytes)
		{
			bytes_ = bytes;
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(bytes_); }
		}

		public byte[] bytes
		{
			get { return bytes_; }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
