// Stand-in for the camera rig's controller: an empty behaviour that GUIManager finds and disables on
// pause and enables on resume. The rig itself (look, follow, aim) is the engine's and is not here.
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour { }
