using UnityEngine;

// 조준 경로 원 하나의 사각형 정점 4개
public class NextCircleUI
{
	public Vector3[] vertices = new Vector3[4];
}
