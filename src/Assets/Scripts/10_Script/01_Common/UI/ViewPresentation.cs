/*
 * Base view that forwards Unity's Awake, Start and Update to overridable hooks and ties visibility
 * to data: Show activates the object and then calls InitData, while Hide calls ResetData before
 * deactivating it.
 */
using UnityEngine;

public class ViewPresentation : MonoBehaviour
{
	[HideInInspector]
	public bool IsActive;

	private void Awake()
	{
		UnityAwake();
	}

	private void Start()
	{
		UnityStart();
	}

	private void Update()
	{
		UnityUpdate();
	}

	protected virtual void UnityAwake()
	{
	}

	protected virtual void UnityStart()
	{
	}

	protected virtual void UnityUpdate()
	{
	}

	public virtual void Show()
	{
		IsActive = true;
		base.gameObject.SetActive(value: true);
		InitData();
	}

	public virtual void Hide()
	{
		IsActive = false;
		ResetData();
		base.gameObject.SetActive(value: false);
	}

	protected virtual void InitData()
	{
	}

	protected virtual void ResetData()
	{
	}
}
