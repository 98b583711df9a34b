/*
 * Shows the character library as a grid of cards grouped into four grade tabs, with a detail panel
 * run by LibraryCharacterInfoController. Cards are instantiated once, for whichever grade is
 * current on the first show. Afterwards they are re-bound to the selected grade's data by
 * charIndex. Clicking a card or a tab sends its CharacterData to the detail panel.
 */
using System.Collections.Generic;

using UnityEngine;
using LordeTec;

public sealed class LibraryCharacterController : Controller
{
	public LibraryCharacterController(LibraryCharacterVP vp)
	{
		this.VP = vp;
		for (int i = 0; i < this.VP.CharacterGradeCategories().Length; i++)
		{
			this.VP.CharacterGradeCategories()[i].Clicked += this.OnClickCategoryButton;
		}
		this.infoController = new LibraryCharacterInfoController(VP.LibraryCharacterInfoVP);
		this.characterData = UIModelManager.LibraryCharacterModel;
	}

	public override void Unsubscribe()
	{
		this.infoController.Unsubscribe();
	}

	public override void ShowView()
	{
		this.VP.Show();
		base.ShowView();
		// The first show builds the cards while currentIndex is still 0; later shows reactivate
		// the existing grid children instead.
		if (this.firstCreation)
		{
			this.CreateChars();
		}
		else
		{
			for (int i = 0; i < this.VP.GridTransform.childCount; i++)
			{
				this.VP.GridTransform.GetChild(i).gameObject.SetActive(true);
			}
		}
		// Opening always selects grade tab 3. HideView clears activeButton, so this simulated
		// click is not ignored as a repeat.
		UIButton.current = this.VP.CharacterGradeCategories()[3];
		this.OnClickCategoryButton();
		UIButton.current = null;
	}

	public override void HideView()
	{
		this.activeButton = null;
		base.HideView();
		this.VP.Hide();
	}

	protected override void InitData()
	{
	}

	protected override void ResetData()
	{
	}

	private void OnClickCategoryButton()
	{
		this.currButton = (UIButtonX)UIButton.current;
		if (this.activeButton == this.currButton)
		{
			return;
		}
		for (int i = 0; i < 4; i++)
		{
			this.VP.CharacterGradeCategories()[i].normalSprite = UIDefine.FourTabInactive[i];
			if (this.currButton == this.VP.CharacterGradeCategories()[i])
			{
				this.activeButton = this.VP.CharacterGradeCategories()[i];
				this.activeButton.normalSprite = UIDefine.FourTabActive[i];
				this.currentIndex = i;
				if (this.firstCreation)
				{
					this.CreateChars();
				}
				else
				{
					this.UpdateChars();
				}
				// The detail panel is refreshed with the character bound to the grid's first
				// child.
				this.infoController.UpdateCharacterInfo(this.VP.GridTransform.GetChild(0).GetComponent<CharacterCardVP>().CharData);
			}
		}
	}

	private void CreateChars()
	{
		// Runs once. The cards, the dictionary and the click handlers built here are reused by
		// UpdateChars for every later tab.
		if (!this.firstCreation)
		{
			return;
		}
		this.firstCreation = false;
		this.charLibraryCards.Clear();
		foreach (CharacterData data in this.characterData.LibraryCharDatas[this.currentIndex].Values)
		{
			GameObject gameObject = MonoSingleton<NetData>.Instant.Instantiater(this.VP.CharacterTemplate);
			Transform transform = gameObject.transform;
			transform.parent = this.VP.GridTransform;
			transform.localScale = this.libraryScale;
			transform.localPosition = Vector3.zero;
			gameObject.name = data.charIndex.ToString();
			data.Owned = CharacterModel.IsOwnedCharacter(data);
			CharacterCardLibraryVP component = gameObject.GetComponent<CharacterCardLibraryVP>();
			gameObject.AddComponent<UIDragScrollView>();
			gameObject.GetComponent<UIDragScrollView>().scrollView = VP.ScrollView;
			// Keyed by charIndex, which is also the button ID, so OnClickCharDetail and
			// UpdateChars can find the card. A repeated charIndex would make Add throw.
			this.charLibraryCards.Add(data.charIndex, component);
			component.Set(data);
			component.ResizeParticleFX(0.7f);
			component.Button.Clicked += this.OnClickCharDetail;
			component.Button.ID = data.charIndex;
		}
		this.VP.SoftReset();
	}

	private void UpdateChars()
	{
		// Every character of the selected grade must already have a card from CreateChars, since
		// the lookup is by charIndex.
		foreach (CharacterData data in this.characterData.LibraryCharDatas[this.currentIndex].Values)
		{
			this.charLibraryCards[data.charIndex].Set(data);
			this.charLibraryCards[data.charIndex].ResizeParticleFX(0.7f);
		}
		this.VP.FullReset();
	}

	private void OnClickCharDetail()
	{
		this.infoController.UpdateCharacterInfo(this.characterData.LibraryCharDatas[this.currentIndex][(int)UIButtonX.current.ID]);
	}

	private LibraryCharacterVP VP;

	private LibraryCharacterInfoController infoController;

	private UIButtonX currButton;

	private UIButtonX activeButton;

	private LibraryCharacterModel characterData;

	private int currentIndex;

	private bool firstCreation = true;

	private const float libraryCardScale = 0.7f;

	private Vector3 libraryScale = new Vector3(0.7f, 0.7f, 0.7f);

	private Dictionary<int, CharacterCardLibraryVP> charLibraryCards = new Dictionary<int, CharacterCardLibraryVP>();
}
