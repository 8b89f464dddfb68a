/*
 * Lists three end-point modes: AUTO, AUTOCLOSED and EXPLICIT.
 */
using UnityEngine;

public enum eEndPointsMode {
	AUTO,
	AUTOCLOSED,
	EXPLICIT
}
