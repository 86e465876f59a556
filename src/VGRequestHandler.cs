/*
 * Holds the state of one request: delegate, method name, tag, request method and response. Neither
 * constructor nor init assigns any field, so getResponse returns null and getTag returns 0. start
 * takes parameters without acting on them.
 */
using UnityEngine;

public class VGRequestHandler {
    public static int VG_REQUEST_TIME_OUT = 60;
    private VGRequestHandlerDelegate delegate_;
	private string methodName_;
	private int tag_;
	private int curStatusCode_;
	private kELRequestMethod requestMethod_;
	private bool isLoggingCall_;
	private VGResponse vgResponse_;

	public VGRequestHandler (VGRequestHandlerDelegate aDelegate, string aMethodName, int aTag) {
	}

	public VGRequestHandler (VGRequestHandlerDelegate  aDelegate, string aMethodName, int aTag,  kELRequestMethod aRequestMethod, bool isLoggingCall) {
	    init(aDelegate, aMethodName, aTag, aRequestMethod, isLoggingCall);
	}

	public VGResponse getResponse () {
		return vgResponse_;
	}

	public int getTag () {
		return tag_;
	}

	public void init (VGRequestHandlerDelegate aDelegate, string aMethodName, int aTag, kELRequestMethod aRequestMethod, bool isLoggingCall) {
		
	}

	public void start (ELMap tParams) {

	}
}
