/*
 * On Start, runs a looping local-rotation tween from From to To with linear easing through
 * Pixelplacement's Tween. Editor helpers capture the current rotation into From or To, or swap the
 * two. Reset, which Unity calls when the component is added, sets both ends to the current
 * rotation.
 */
using UnityEngine;
using Pixelplacement;

public class TweenRotation : MonoBehaviour {

	public Tween.LoopType loopType;
	public Vector3 From;
	public Vector3 To;

	public float duration = 2;
	void Start ()
	{
		Pixelplacement.Tween.LocalRotation (transform, From,To, duration, 0, Tween.EaseLinear, loopType, null, null, true);

	}
	public void Reset ()
	{
		From = transform.localEulerAngles;
		To = From;
		duration = 2;
	}
	
	public void SetFrom ()
	{
		From = transform.localEulerAngles;
	}
	public void SetTo ()
	{
		To = transform.localEulerAngles;
	}
	[ContextMenu ("Reverse Rotations")]
	public void ReverseFromTo ()
	{
		var _temp = From;
		From = To;
		To = _temp;
	}
}
