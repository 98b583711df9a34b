using UnityEngine;

// 재화 획득 연출(동전이 목표로 모이는) 요청
public class GatherParticleModel
{
	public delegate void _GatherFinished();
	public delegate void _StartGather();
	public event _StartGather StartGather;

	public Vector3 StartPosition { get; private set; }
	public Transform Target { get; private set; }
	public _GatherFinished FinishedCallback { get; private set; }

	// null 이면 기본 목표 (로비 재화 표시)
	public void SetTarget(Transform target)
	{
		Target = target;
	}

	public void SetCallback(_GatherFinished callback)
	{
		FinishedCallback = callback;
	}

	// 시작 위치를 정하고 연출 시작
	public void SetStart(Vector3 start)
	{
		StartPosition = start;
		if (StartGather != null)
			StartGather();
	}

	public void Finished()
	{
		_GatherFinished callback = FinishedCallback;
		FinishedCallback = null;
		Target = null;
		if (callback != null)
			callback();
	}
}
