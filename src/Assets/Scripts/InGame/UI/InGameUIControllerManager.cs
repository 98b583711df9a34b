/*
 * Builds and tears down the in-game popup controllers. The VP fields are assigned in the
 * inspector. Start wraps each one in its controller, and each controller hooks its
 * ReferenceManager events in its constructor. OnDestroy calls Unsubscribe on each controller so
 * the static events stop calling into views of a destroyed scene. Chat is initialized at the end
 * of Start and reset at the end of OnDestroy.
 */
using UnityEngine;

public class InGameUIControllerManager : MonoBehaviour
{
  public CueInfoPopupVP CueInfoPopupVP;
  private CueInfoPopupController CueInfoPopup;

  public ProfilePopupVP ProfilePopupVP;
  private ProfilePopupController ProfilePopup;

  public TutorialPopupVP TutorialPopupVP;
  private TutorialPopupController TutorialPopup;

  public MyCuesPopupVP MyCuesPopupVP;
  private MyCuesPopupController MyCuesPopup;

  public HintPopupVP HintPopupVP;
  private HintPopupController HintPopup;

  public CueDetailPopupVP CueDetailPopupVP;
  private CueDetailPopupController CueDetailPopupController;

  // Game Option VPController
  public GameOptionVP GameOptionVP;
  private GameOptionController GameOptionMenu;

  // Level Play
  public ContentsUnlockedPopupVP ContentsUnlockedPopupVP;
  private ContentsUnlockedPopupController ContentsUnlockedPopupController;

  /// <summary>
  /// Static access to the manager, set in Awake so it is already there when other objects run
  /// Start.
  /// </summary>
  static private InGameUIControllerManager _Instant = null;
  static public InGameUIControllerManager Instant
  {
    get { return _Instant; }
  }
  void Awake()
  {
    _Instant = this;
  }


  void Start()
  {
    // Each constructor needs its VP assigned; a null inspector field fails here.
    CueInfoPopup = new CueInfoPopupController(CueInfoPopupVP);
    ProfilePopup = new ProfilePopupController(ProfilePopupVP);
    MyCuesPopup = new MyCuesPopupController(MyCuesPopupVP);
    TutorialPopup = new TutorialPopupController(TutorialPopupVP);
    HintPopup = new HintPopupController(HintPopupVP);
    CueDetailPopupController = new CueDetailPopupController(CueDetailPopupVP);
    ContentsUnlockedPopupController = new ContentsUnlockedPopupController(ContentsUnlockedPopupVP);
    GameOptionMenu = new GameOptionController(GameOptionVP);


    ScriptSingleton<GlobalChattingManager>.Instant.Initialize();
  }

  void OnDestroy()
  {
    // A controller is still null if the object is destroyed before Start ran, so each one is
    // checked first.
    if (CueInfoPopup != null)
    {
      CueInfoPopup.Unsubscribe();
    }

    if (ProfilePopup != null)
    {
      ProfilePopup.Unsubscribe();
    }

    if (MyCuesPopup != null)
    {
      MyCuesPopup.Unsubscribe();
    }

    if (TutorialPopup != null)
    {
      TutorialPopup.Unsubscribe();
    }

    if (HintPopup != null)
    {
      HintPopup.Unsubscribe();
    }

    if (CueDetailPopupController != null)
    {
      CueDetailPopupController.Unsubscribe();
    }

    if (ContentsUnlockedPopupController != null)
    {
      ContentsUnlockedPopupController.Unsubscribe();
    }

    if (GameOptionMenu != null)
    {
      GameOptionMenu.Unsubscribe();
    }

    // Pairs with the Initialize call at the end of Start.
    ScriptSingleton<GlobalChattingManager>.Instant.Reset();
  }
}
