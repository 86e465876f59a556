// Stand-in for UnityEngine.Networking.UnityWebRequest: a GET done at SendWebRequest, the same way as WWW
// (local paths and file:// read the file; http(s) through .NET).
namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		readonly string url_;
		string error_;
		bool isDone_;
		readonly DownloadHandler downloadHandler_ = new DownloadHandler();

		UnityWebRequest(string url)
		{
			url_ = url;
		}

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri);
		}

		public AsyncOperation SendWebRequest()
		{
			byte[] bytes;
			WWW.Fetch(url_, out bytes, out error_);
			downloadHandler_.data_ = bytes;
			isDone_ = true;
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}

		public bool isDone
		{
			get { return isDone_; }
		}

		public string error
		{
			get { return error_; }
		}

		public DownloadHandler downloadHandler
		{
			get { return downloadHandler_; }
		}
	}

	public class DownloadHandler
	{
		internal byte[] data_ = new byte[0];

		public byte[] data
		{
			get { return data_; }
		}

		public string text
		{
			get { return WWW.DecodeText(data_); }
		}
	}
}
