using System;
using System.IO;
using UnityEngine;

public class SCRateUsManager {

	

	private IMailResponceHandler _delegate;

	public SCRateUsManager()
	{

	}

	public void sendReportIssueEmail(IMailResponceHandler _pdelegate)
	{
		
		_delegate = _pdelegate;

		SCInAppOverlay.sharedInstance().inAppShowProgress();


		EncodeAndSaveGameState();

		string parameters = "\n\n" + "DO NOT WRITE BELOW THIS LINE" + "\n" + "Game Version:" + VGGameConfig.sharedInstance().GetGameVersion();

        string feedBackextras = "Issue - Paradise Hay Farm Island";

        if (Constants.IsIOSDevice())
			feedBackextras = feedBackextras + " - iOS";
        else
			feedBackextras = feedBackextras + " - Android";
		
		openEmailDialogWithAttachment(_delegate, feedBackextras + ";" + SCGameConstants.sharedGameConstants(true).getFeedBackEmailAddress(), parameters);
        
	}
	void openEmailDialogWithAttachment(IMailResponceHandler _pdelegate, string extras, string parametrs)
	{
		string parameters = string.Empty;
		
		if (parametrs.Length > 0)
		{  
			parameters = parameters +" "+ parametrs;
		}

		if (Constants.IsIOSDevice())
		{
		}
		else
			if (Constants.IsAndroidDevice())
		{
			object []args = new object[]{extras,parameters , File.ReadAllText(ELFileUtil.getDocumentDirectoryPath() + "EncodedGameState.txt") , "T"};
			#if UNITY_ANDROID
			using (AndroidJavaClass  pluginClass = new AndroidJavaClass("com.ids.biglittlefarmerutils.BigLittleFarmerUtils"))
			{
				using (AndroidJavaObject instance = pluginClass.CallStatic<AndroidJavaObject>("instance"))
				{
					instance.Call("sendEmail",args);
				}
			}
			#endif
		}

		
	}
	
	
void EncodeAndSaveGameState()
	{
		string documentsDirectoryPath = ELFileUtil.getDocumentDirectoryPath();
		string sampleGameStatePath = documentsDirectoryPath + "SampleGameState.txt";
		// Input string to be base64 encoded
		string gameState = File.ReadAllText(sampleGameStatePath); 
		
		SC.Log("SCRateUsManager:: gameState: "+gameState);
		
		
		string enGameState = ELUtil.Base64Encode(gameState);
		SC.Log ("SCRateUsManager:: enGameState: "+enGameState);
		string encodedFilePath = documentsDirectoryPath + "EncodedGameState.txt";
		if(!ELFileUtil.doFileExist(encodedFilePath))
		{
			SC.Log ("SCRateUsManager:: encodedFilePath: File not exist "+encodedFilePath);
		    FileStream tempStr = File.Create(encodedFilePath);
		    tempStr.Close();
		}
		
		
		ELFileUtil.writeStringToFile(enGameState, encodedFilePath);
	}
	

    public void EmailSendCallback(string Result)
    {
        SCInAppOverlay.sharedInstance().inAppHideProgress();

        switch (Result)
        {
            case "EmailSuccess":
                _delegate.onMailResponce(EmailResult.SUCCESS);
                break;
                
            case "EmailFailure":
                _delegate.onMailResponce(EmailResult.FAILURE);
                break;
        }
    }
}
