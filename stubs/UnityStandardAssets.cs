// Stand-in for Standard Assets' first-person controller, not the asset itself: it moves nothing
// (the host moves the player) and only holds whether mouse look locks the cursor.
namespace UnityStandardAssets.Characters.FirstPerson;

public class MouseLook { public bool lockCursor = true; }

public class RigidbodyFirstPersonController : UnityEngine.MonoBehaviour { public MouseLook mouseLook = new(); }
