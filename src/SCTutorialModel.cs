
/// <summary>
/// Data for one tutorial step: its id, the step that follows, a repeat count, a file name, and
/// message and title text, set once in the constructor and only read afterward.
/// </summary>
public class SCTutorialModel : ELObject
	{

	private string titleLable_;
	private string messageString_;
	private kTutorialStep tutorialId_;
	private string ccbiFileName_;
	private kTutorialStep nextTutorialId_;
	private int tutorialRepeatationCount_;

	/// <summary>
	/// Arguments run id, next id, repeat count, file name, message, title. Message and title are
	/// both strings, so passing them swapped still compiles.
	/// </summary>
	public SCTutorialModel(kTutorialStep id, kTutorialStep nextTutId,int repeatationCount ,string fileName, string message, string title)
	{
		tutorialId_ = id;
		titleLable_ = title;
		ccbiFileName_ = fileName;
		messageString_ = message;
		nextTutorialId_ = nextTutId;
		tutorialRepeatationCount_ = repeatationCount;
	}

	public string getMessageString()
	{
		return messageString_;
	} 

	public string getTitleLable()
	{
		return titleLable_;

	} 

	private kTutorialStep getTutorialId ()
	{
		return tutorialId_;
	}

	public string getCCBIfileName ()
	{
		return ccbiFileName_;
	}

	public kTutorialStep getNextTutorialId()
	{
		return nextTutorialId_;
	}

	public int getTutorialRepeatationCount()
	{
		return tutorialRepeatationCount_ ;
	}

}
