/*
 * Coin gather effect. Play shows the view and clones the template until ParticleCount tweens
 * exist, reusing them afterwards. Each particle starts near start, offset at random, and tweens to
 * the target, started Interval apart. Each particle hides itself when done. The last one starts
 * latest with the same Duration, so it finishes last; that finish hides the view and fires the
 * callback once.
 */
using System.Collections.Generic;
using UnityEngine;

// 동전 파티클이 시작 위치에서 목표로 모이는 연출
public class GatherParticleVP : ViewPresentation
{
	public GameObject ParticleTemplate;
	public Transform DefaultTarget;
	public int ParticleCount = 10;
	public float Duration = 0.8f;
	public float Interval = 0.05f;
	public float Spread = 80f;

	private List<TweenPosition> particles = new List<TweenPosition>();
	private EventDelegate.Callback finished;

	public void Play(Vector3 start, Transform target, EventDelegate.Callback onFinished)
	{
		Show();
		finished = onFinished;
		if (target == null)
			target = DefaultTarget;

		// The target's world position is converted into this object's local space; with neither a
		// target nor a DefaultTarget, particles fly to this object's origin.
		Vector3 end = target != null ? transform.InverseTransformPoint(target.position) : Vector3.zero;
		ParticleTemplate.SetActive(false);

		for (int i = 0; i < ParticleCount; i++)
		{
			if (particles.Count <= i)
			{
				GameObject go = Instantiate(ParticleTemplate) as GameObject;
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				TweenPosition tween = go.GetComponent<TweenPosition>();
				if (tween == null)
					tween = go.AddComponent<TweenPosition>();
				particles.Add(tween);
			}

			TweenPosition particle = particles[i];
			particle.gameObject.SetActive(true);
			particle.onFinished.Clear();
			// With Spread 80, each particle starts up to 80 units away from start on both x and y.
			Vector3 from = start + new Vector3(Random.Range(-Spread, Spread), Random.Range(-Spread, Spread), 0f);
			TweenUtils.Set(particle, from, end, Duration, i * Interval, UITweener.Method.EaseIn);
			EventDelegate.Add(particle.onFinished, () => particle.gameObject.SetActive(false), true);
		}

		if (ParticleCount > 0)
			EventDelegate.Add(particles[ParticleCount - 1].onFinished, OnLastParticleFinished, true);
		else
			OnLastParticleFinished();
	}

	private void OnLastParticleFinished()
	{
		Hide();
		EventDelegate.Callback callback = finished;
		finished = null;
		if (callback != null)
			callback();
	}
}
