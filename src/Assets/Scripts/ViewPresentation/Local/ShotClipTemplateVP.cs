/*
 * Displays one recorded shot clip: its name, date, share counts per target and screenshot, plus a
 * selection highlight. SetData copies a ShotMetaData into these widgets. If the data is
 * incomplete, it fills in placeholders and then rethrows.
 */
using System;
using UnityEngine;

public class ShotClipTemplateVP : ViewPresentation
{
	[Header("Button")]
	public UIButtonX button;

	[Header("Lable")]
	public UIInput ClipName;
	public UILabel ClipDate;
	public UILabel ShareCount_Cafe;
	public UILabel ShareCount_Facebook;
	public UILabel ShareCount_Local;

	[Header("Sprite")]
	public UITexture ClipScreenshot;
	public UISprite ClipScreenNONE;
	public UISprite SelectFocus;

	private bool _isSelected;
	public bool isSelected
	{
		get { return _isSelected; }
		set
		{
			_isSelected = value;
			// Setting the flag also shows or hides the focus sprite, so the highlight always
			// follows the value.
			SelectFocus.gameObject.SetActive(_isSelected);
		}
	}

	private ShotMetaData _metaData;
	public ShotMetaData metaData
	{
		get { return _metaData; }
		set { _metaData = value; }
	}

	public void SetData(ShotMetaData data)
	{
		try
		{
			// Metadata is stored first, so it stays set even when a later line throws.
			metaData = data;

			ShareCount_Cafe.text = string.Format(Localization.Get("22010103"), metaData.naverCount);
			ShareCount_Facebook.text = string.Format(Localization.Get("22010103"), metaData.facebookCount);
			ShareCount_Local.text = string.Format(Localization.Get("22010103"), metaData.lacalSaveCount);

			ClipName.value = metaData.shotName;

			ClipDate.text = metaData.shotDate;

			if (data.isScreenReady)
			{
				ClipScreenshot.mainTexture = data.screenShot;
			}
			else
			{
				// Without a screenshot, a white texture tinted black gives a black box, and the
				// NONE sprite is shown over it.
				ClipScreenshot.mainTexture = UIDefine.WhiteTexture;
				ClipScreenshot.color = Color.black;
			}


			ClipScreenNONE.gameObject.SetActive(!metaData.isScreenReady);
		}
		catch (NullReferenceException e)
		{
			ShareCount_Cafe.text = (0).ToString();
			ShareCount_Facebook.text = (0).ToString();
			ShareCount_Local.text = (0).ToString();

			ClipName.value = "error";

			ClipDate.text = System.DateTime.Now.ToString("yyyy.MM.dd hh:mm");

			ClipScreenNONE.gameObject.SetActive(true);
			Debug.Log(e.Message);

			throw;
		}
	}
}
