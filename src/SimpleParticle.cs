/*
 * Animates a UI element as a damped particle: Init parents it at the parent's origin with its
 * starting values, then each Update decays its velocity, scale speed and alpha speed and hides it
 * once its lifetime runs out.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class SimpleParticle : MonoBehaviour
{
	protected float scale;
	protected float lifeTime = 3.0f;
	protected Vector3 pos = Vector3.zero;
	protected Vector3 vel = Vector3.zero;
	protected float scaleVel = 1.0f;
	protected CanvasGroup canvasGroup;
	protected Transform cachedTransform;

	protected float damping = 0.99f;
	protected float velAlpha = -1.0f;

	void Awake()
	{
		pos = Vector3.zero;
		canvasGroup = GetComponent<CanvasGroup>();
		cachedTransform = transform;
	}

	public void Init(Transform parent, float life,  Vector3 v, float vel_alpha, float s, float s_vel, float d)
	{
		vel = v;
		lifeTime = life;
		velAlpha = vel_alpha;
		pos = Vector3.zero;
		scale = s;
		scaleVel = s_vel;
		canvasGroup.alpha = 1.0f;

		damping = d;
		// Damping must lie in (0, 1] and is applied once per frame, so at 0.99 each frame keeps
		// 99% of every speed.
		Debug.Assert(damping <= 1 && 0 < damping);

		cachedTransform.SetParent(parent);
		cachedTransform.localPosition = Vector3.zero;
		cachedTransform.localScale = scale * Vector3.one;
	}

	void Update()
	{
		lifeTime -= Time.deltaTime;
		if (lifeTime < 0) {
			// The object is only deactivated, not destroyed.
			gameObject.SetActive(false);
			return;
		}

		// 簡単な物理シュミレーション的なもの
		vel *= damping;
		scaleVel *= damping;
		velAlpha *= damping;
		pos += vel * Time.deltaTime;
		scale += scaleVel * Time.deltaTime;

		cachedTransform.localPosition = pos;
		// With velAlpha at -1, alpha first falls about one unit per second, and damping then slows
		// the fade.
		canvasGroup.alpha += velAlpha * Time.deltaTime;
		cachedTransform.localScale = scale * Vector3.one;
	}
}
