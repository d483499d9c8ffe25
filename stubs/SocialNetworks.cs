// Stand-in for the share-sheet plug-in: there is no share sheet here, so the title and the address
// are only logged.
using UnityEngine;

public static class SocialNetworks
{
	public static void ShareURL (string title, string url) { Debug.Log ("Share: " + title + " " + url); }
}
