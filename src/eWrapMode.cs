/*
 * Lists two wrap modes, ONCE and LOOP.
 */
using UnityEngine;

public enum eWrapMode {
	ONCE,
	LOOP
}
