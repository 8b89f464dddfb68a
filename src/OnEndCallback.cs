/*
 * Declares OnEndCallback, a delegate type with no parameters that returns nothing.
 */
using UnityEngine;

public 	delegate	void	OnEndCallback();
