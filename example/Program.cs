// The start: builds the example's scene, keeps the prefs in prefs.txt in the working folder, and
// passes on the commands typed on standard input, one a line, each followed by one frame.
using System;
using UnityEngine;

Scene.Build ();
Engine.UsePrefsFile ("prefs.txt");
Console.Write (Scene.Run (""));
string line;
while (!Engine.quitRequested && (line = Console.ReadLine ()) != null) {
	Console.WriteLine ("> " + line);
	Console.Write (Scene.Run (line));
}
PlayerPrefs.Save ();
