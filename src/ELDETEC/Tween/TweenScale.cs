using System;
using UnityEngine;

namespace ELDETEC.Tween
{
	/// <summary>
	/// Scales its transform from the current localScale to the target over the given seconds,
	/// then runs the completion action once.
	/// </summary>
	public class TweenScale : MonoBehaviour
	{
		protected Vector3 from;
		protected Vector3 to;
		protected float duration;
		protected float timer;
		protected Action onComplete;

		public void Init(Vector3 target, float time)
		{
			from = transform.localScale;
			to = target;
			duration = time;
		}

		public TweenScale OnComplete(Action action)
		{
			onComplete = action;
			return this;
		}

		void Update()
		{
			timer += Time.deltaTime;
			float t = Mathf.Min(1.0f, timer / duration);
			transform.localScale = from + (to - from) * t;
			if(t >= 1.0f) {
				Destroy(this);
				if(onComplete != null) {
					onComplete();
				}
			}
		}
	}

	public static class TweenExtentions
	{
		public static TweenScale TwScale(this Transform transform, Vector3 to, float time)
		{
			TweenScale tween = transform.gameObject.AddComponent<TweenScale>();
			tween.Init(to, time);
			return tween;
		}
	}
}
