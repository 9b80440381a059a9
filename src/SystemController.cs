using UnityEngine;

public class SystemController : MonoBehaviour
{
	// Whether the custom cursor is shown; Cursor and FollowCursor remove themselves once false.
	public bool getCursor = true;
}
