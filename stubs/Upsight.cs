// Stand-in for the Upsight content service (not rebuilt): the calls the scripts make, each printed
// through Debug.Log.
using UnityEngine;

public static class Upsight
{
	public static void requestAppOpen () { Debug.Log ("Upsight app open"); }
	public static void preloadContentRequest (string placement, object properties) { Debug.Log ("Upsight preload " + placement); }
	public static void sendContentRequest (string placement, bool showsOverlayImmediately, bool shouldAnimate, object properties) { Debug.Log ("Upsight request " + placement); }
}
