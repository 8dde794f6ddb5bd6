/*
 * Sets up the level-select screen from the stored level number, mapped onto 15 buttons. Earlier
 * levels are hidden, the current one gets the animated sprite and is the only one with a collider
 * enabled, and later ones are shown but not clickable. Tapping a level opens the store.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public GameObject[] levels;
	public float tweenTime;
	private int currentLevel;
	public LevelCompleteFailScript LevelScript;
	public GameObject CurrentLevelAnimatedSprite;
    public TopBarScript topBar;

    public NewStoreScript store;

	// Use this for initialization
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		Constants.Current_Scene = Constants.Android_Scene.LEVELSELECT;

		AdManager.RequestAdMobInterstitial ();

		if (Constants.LevelSwitchFromMenu)
			LeanTween.moveLocalY (gameObject, -270, tweenTime).setEase (LeanTweenType.easeOutBack);
		else
			LeanTween.moveLocalY (gameObject, -270, tweenTime).setEase (LeanTweenType.easeOutBack);

		currentLevel = PreferenceManager.getLevelNumber ();
		// Levels past 15 wrap around: 17 gives 2, and 30 gives 0, which the next check turns into
		// 15.
		currentLevel = currentLevel > 15 ? currentLevel % 15 : currentLevel;
        if (currentLevel == 0)
        {
            currentLevel = 15;
        }

        Debug.Log("Testing value:" + currentLevel);
		for (int i = 0; i < 15; i++) 
		{
			// currentLevel is now 1 to 15, so % 16 leaves it unchanged and index currentLevel - 1
			// is the current button.
			if (i < currentLevel % 16 - 1) {
				levels [i].collider.enabled = false;
				levels [i].SetActive (false);
			}
            else if(i==currentLevel%16-1)
			{
				levels[i].SetActive (true);
				levels[i].collider.enabled = true;
				
				CurrentLevelAnimatedSprite.transform.parent = transform;
				// The current button's own sprite is made fully transparent so that only the
				// animated sprite placed over it shows.
				levels[i].gameObject.GetComponent<tk2dSprite>().color=new Color(0,0,0,0);

				CurrentLevelAnimatedSprite.SetActive (true);
				CurrentLevelAnimatedSprite.transform.position = levels[i].transform.position;
			}
            else if (i > currentLevel%16 - 1)
            {
                levels[i].SetActive (true);
                levels[i].collider.enabled = false;
            }
		}
	}

	/// <summary>
	/// Hides the panel first, then tweens it to a position that depends on whether it was opened
	/// from the menu.
	/// </summary>
	public void onBack()
	{
        gameObject.SetActive(false);
		if (Constants.LevelSwitchFromMenu)
			LeanTween.moveLocalY (gameObject, 538.4f, tweenTime).setEase (LeanTweenType.easeOutBack);
		else
			LeanTween.moveLocalY (gameObject, 270.4f, tweenTime).setEase (LeanTweenType.easeOutBack);

	}

    public void onLevelButton()
    {
        store.gameObject.SetActive(true);
    }

}
