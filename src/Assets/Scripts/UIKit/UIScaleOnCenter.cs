/*
 * Scales each grid child by how close it sits to the panel's horizontal clip center, measured in
 * grid cells.
 */
using UnityEngine;

// 스크롤 패널 중앙에 가까운 항목일수록 크게 (childsInvolved 칸 거리까지)
public class UIScaleOnCenter : MonoBehaviour
{
	public Vector3 scaleIncreaseBy = Vector3.zero;
	public int childsInvolved = 1;
	public UIGrid Grid;

	UIPanel panel;

	void LateUpdate()
	{
		if (Grid == null)
			return;
		if (panel == null)
			panel = GetComponent<UIPanel>();

		float cell = Grid.cellWidth > 0f ? Grid.cellWidth : 1f;
		float center = panel != null ? panel.clipOffset.x : 0f;
		Transform grid = Grid.transform;

		for (int i = 0; i < grid.childCount; i++)
		{
			Transform child = grid.GetChild(i);
			float distance = Mathf.Abs(grid.localPosition.x + child.localPosition.x - center) / cell;
			// Full boost at the center and none at childsInvolved cells or farther; e.g. with
			// childsInvolved 2, a child one cell away gets half of scaleIncreaseBy added to scale
			// 1.
			float factor = Mathf.Clamp01(1f - distance / Mathf.Max(1, childsInvolved));
			child.localScale = Vector3.one + scaleIncreaseBy * factor;
		}
	}
}
