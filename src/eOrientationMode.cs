/*
 * Lists two orientation modes, NODE and TANGENT.
 */
using UnityEngine;

public enum eOrientationMode {
	NODE,
	TANGENT
}
