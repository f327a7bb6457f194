// Stand-ins for the third-party scripts the first-person levels use (an FPS controller, a radar and
// a gun): only the members that GameSetup calls.
using UnityEngine;

public class FPSInputController : MonoBehaviour {
}

public class RadarSystem : MonoBehaviour {
}

public class GunHanddle : MonoBehaviour {
	public bool zoomed;

	public void Zoom(bool zoom) { zoomed = zoom; }
}
