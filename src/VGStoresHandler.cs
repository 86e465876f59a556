/*
 * Reports store setup success to its delegate as soon as start runs; with a null delegate, start
 * returns without calling anything.
 */
using UnityEngine;

public class VGStoresHandler : ELObject {

	private VGStoresHandlerDelegate delegate_;

	public VGStoresHandler (VGStoresHandlerDelegate aDelegate) {
		delegate_ = aDelegate;
	}

	public void start() {
		SC.Log("VGStoresHandler:start");
		if (delegate_ == null) {
			return;
		}
		initNetworkHandler();
	}

    private void initNetworkHandler(){
		SC.Log ("VGStoresHandler:initNetworkHandler");
		delegate_.storeHandlerSuccess(this);
    }
}
