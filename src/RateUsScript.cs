/*
 * Handles the rate prompt. Yes opens the store page, marks the player as rated, awards
 * RATE_US_COINS and refreshes the top bar counters. Maybe only hides the prompt, and Don't Show
 * marks it rated and destroys the object.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour {
    public TopBarScript Bar;

    void Start () {
    
    }

    void Update () {
        
    }

    public void OnYes () {
        Application.OpenURL ("market://details?id=com.example.shooter");

        PreferenceManager.HasRatedUs = true;
        PreferenceManager.incrementPlayerCoins (PreferenceManager.RATE_US_COINS);
        Bar.updateCashAndGems();
        gameObject.SetActive (false);
    }

    public void OnMayBe () {
        gameObject.SetActive (false);
    }

    public void OnDontShow () {
        PreferenceManager.HasRatedUs = true;
        Destroy (gameObject);
    }
}
