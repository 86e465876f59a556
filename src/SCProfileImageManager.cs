/// <summary>
/// Lazily created shared holder for profile image data: textures, temporary bitmaps, in-progress
/// downloads and delegate info.
/// </summary>
public class SCProfileImageManager
{
	private static SCProfileImageManager sharedInstance_ = null;

	ELMapI delegateInfoMap_;

	int tag_;

	ELMap texturesMap_;

	ELMap tempBitmaps_;

	ELMap downloadInprogressMap_;

public SCProfileImageManager sharedInstance(bool createInstanceIfNull){
	if(createInstanceIfNull && sharedInstance_ == null){
		sharedInstance_ = new SCProfileImageManager();
	}
	return sharedInstance_;
}

	/// <summary>
	/// Clears the delegate info and in-progress download entries but keeps the textures and
	/// temporary bitmaps.
	/// </summary>
	private void removeAllDelegates(){
		if(delegateInfoMap_ != null){
			delegateInfoMap_.emptyMap();
		}
		if(downloadInprogressMap_ != null){
			downloadInprogressMap_.emptyMap();
		}
	}

}
