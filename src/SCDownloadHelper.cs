/*
 * Downloads either the game updates JSON or a named recovery file, writes it to the documents
 * directory and reports the outcome to a delegate kept in a static field. The MonoBehaviour
 * registers itself in Awake and is reached through sharedSCDownloadHelper. loadDataFromJson reads
 * the saved updates file for its version and passes the offers to the custom offer manager.
 * GetIsInternetConnected probes a web page to test connectivity.
 */
using System;
 
 
using System.Linq;
 
 
 
using System.IO;
 
using System.Net;

using UnityEngine;


 
 
public class SCDownloadHelper : MonoBehaviour, SCDownloadHelperDelegate
 
{
	private const string URL = "https://updates.example/game/gameUpdates.json";

	private static SCDownloadHelper _instance;

	private static SCDownloadHelperDelegate delegate_;

	private float _versionNumber;
	
	private string _gameVersion;
	
	private bool _isUpdateAvailable;
	
	private bool isOffer;
 
	public SCDownloadHelper()
	{
		_versionNumber = 1;
		_isUpdateAvailable = false;
	}
	
	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Returns null until Awake has run on a scene instance.
	/// </summary>
	public static SCDownloadHelper sharedSCDownloadHelper()
	{
		return _instance;
	}
	
	public void downloadFileFromURL (SCDownloadHelperDelegate delegate1, string fileUrl)
	{
		SC.Log("downloadFileFromURL ()" + fileUrl);
		// An empty fileUrl selects the updates JSON. Any other value names a recovery file,
		// fetched from the base recovery URL + name + ".txt".
		if (fileUrl.Equals (string.Empty))
		{
			delegate_ = delegate1;
			string savePath = ELFileUtil.getDocumentDirectoryPath() + "gameUpdates.json";	
			string url = VGGameConfig.sharedInstance().getJsonDownloadLink();
			// Appending a random query value makes each request URL different, so a cached copy is
			// not reused.
			url = url + "?t=" + UnityEngine.Random.Range(0,int.MaxValue); 
		
			// isOffer must be set before DownloadFile, which reads it to choose between
			// gameUpdates.json and gameRecovery.json.
			isOffer = true;
			DownloadFile (url);
		}
		else
		{
			delegate_ = delegate1;
			string ext = ".txt";
			fileUrl = VGGameConfig.sharedInstance().getRecoveryJsonURL() + fileUrl + ext;	
			isOffer = false;
			DownloadFile (fileUrl);
		}
		
	}

	//Actual downloader function
	private void DownloadFile(string url)
	{
		// The empty loop waits for WWW on the calling thread, so the call returns only after the
		// request finishes.
		WWW www = new WWW(url);
		while (!www.isDone) 
		{
		}
		// On error nothing is written and only the fail callback runs.
		if (!string.IsNullOrEmpty(www.error)) 
		{
			Debug.Log(www.error);
			fileDownloadFail();
		}
		else 
		{
			string destFile = string.Empty;
			if(isOffer)
			{
				destFile = ELFileUtil.getDocumentDirectoryPath() + "gameUpdates.json";	
			}
			else
			{
				destFile = ELFileUtil.getDocumentDirectoryPath() + "gameRecovery.json";	
			}
			
			// Overwrites any earlier copy of the same file.
			File.WriteAllText(destFile, www.text);
	
			fileDownloadSuccess();

		}
	}
	
	public void loadDataFromJson()
	{
		string filePath = ELFileUtil.getDocumentDirectoryPath() + "gameUpdates.json";
		if(ELFileUtil.doFileExist(filePath))
		{
			SC.Log(" gameUpdates.json Populating!");
			
			ELMap jsonMap = null;
			jsonMap = ELJsonUtil.createELMapFromString(ELFileUtil.getStringFromFile(filePath));

			// The version defaults to 1.0 when absent; only the offers and their version go on to
			// the offer manager.
			_versionNumber = jsonMap.getFloatValueForKey(VGConstants.VG_KEY_VERSION, 1.0f);

			int newsVer = jsonMap.getIntValueForKey("news_ver", 0);
			int offerVer = jsonMap.getIntValueForKey("offer_ver", 0);
			ELMap newsMap = (ELMap)jsonMap.getValueForKey("news");
            ELArray offerArr = (ELArray)jsonMap.getValueForKey("offers");
			SCGameState.sharedGameState(true).getCustomOfferManager().populateOffersData(offerArr,offerVer);

		}
		else
		{
			SC.Log(" gameUpdates.json data not found");
		}
	}
	
	
	
	public float getJsonVersion()
	{
		return _versionNumber;
	}
	
	public bool isUpdateAvailable()
	{
		return _isUpdateAvailable;
	}

    public void performLanguageChangeTasks ()
    {
        loadDataFromJson();
    }
     
	public bool GetIsInternetConnected()
 
	{
		
		// Reports connected only when the first 80 characters returned contain the marker text. An
		// empty result means the request threw or returned a non-2xx status.
		string htmlText = GetHtmlFromUri("http://google.com");
		
		if (htmlText == string.Empty)
			return false;
		if (!htmlText.Contains("schema.org/WebPage"))
			return false;
		return true;
	}

	//check this string for google
	private string GetHtmlFromUri(string Uri) 
	{
		string status = string.Empty;
		HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(Uri);
		
		try 
			{
				using (HttpWebResponse resp = (HttpWebResponse)myRequest.GetResponse())
            	{
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                		{
	                    using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
	                    	{
	                        // Reads at most 80 characters; slots the reader did not fill stay '\0'
	                        // and are still appended.
	                        char[] cs = new char[80];
	                        sr.Read(cs, 0, cs.Length);
	                        foreach (char ch in cs)
	                        	{
	                            status += ch;
	                        	}
	                    	}
                		}
            }
        } catch 
		{
            return string.Empty;
        }
		return status;
	}

	public void fileDownloadFail ()
	{
		// With no delegate set, the outcome is dropped.
		if(delegate_ != null)
		{
			delegate_.fileDownloadFail();
		}
	}

	public void fileDownloadSuccess ()
	{
		if(delegate_ != null)
		{
			delegate_.fileDownloadSuccess();
		}
	}
}//End of class SCDownloadHelper
