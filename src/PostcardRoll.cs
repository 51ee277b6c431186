/*
 * Slides a picture card off to the right and back in with the next sprite, in a loop that lasts
 * while the object is active. Each cycle waits 3.5 seconds, eases the image out to x=500 in 0.35
 * s, swaps the sprite, then eases it back to the origin in 0.75 s.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Garletec;

public class PostcardRoll : MonoBehaviour 
{
	private uint spriteIndex = 0;
	public Image image;
	public Sprite[] sprites;

	void OnEnable()
	{
		// The condition is checked before each cycle, so deactivating the object ends the loop.
		Async.RepeatWhile(()=>this.gameObject.activeInHierarchy, (Action repeat)=>
		{
			Async.Sequence(
			(Action next)=>
			{
				Async.Wait(this, 3.5f, next);
			},
			(Action next)=>
			{
				Utils.TweenValue(
					this,
					Vector3.zero,
					new Vector3(500, 0, 0),
					(x)=>bcUtil.SnappyOvershootLerp(0, 1, x),
					0.35f,
					(p)=>this.image.transform.localPosition = p,
					next
				);
			},
			(Action next)=>
			{
				// The index is incremented before use, so the first swap shows sprites[1]; the
				// modulo wraps it, e.g. with 3 sprites the order is 1, 2, 0, 1.
				spriteIndex++;
				this.image.sprite = sprites[spriteIndex % sprites.Length];

				Utils.TweenValue(
					this,
					new Vector3(500, 0, 0),
					Vector3.zero,
					(x)=>bcUtil.SnappyOvershootLerp(0, 1, x),
					0.75f,
					(p)=>this.image.transform.localPosition = p,
					next
				);
			},
			(Action next)=>
			{
				repeat();
			});
		});
	}

	void OnDisable()
	{
		// This stops any coroutines this component started.
		StopAllCoroutines();
	}
}
