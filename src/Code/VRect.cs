/*
 * A serializable rectangle stored as four double edges; rect_null returns a copy of a shared
 * all-zero rectangle.
 */
using System;
using UnityEngine;

[Serializable]
public struct VRect
{
	public double left;
	public double right;
	public double top;
	public double bottom;

	public VRect(double left, double right, double top, double bottom) {
		this.left = left;
		this.right = right;
		this.top = top;
		this.bottom = bottom;
	}

	public static VRect rect_null {
		get { return zero; }
	}

	private static VRect zero = new VRect(0, 0, 0, 0);
}
