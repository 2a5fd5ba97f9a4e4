/*
 * Menu button that starts a round. It destroys any running level and, on every third menu launch,
 * may show an ad first; then it instantiates the level prefab, removes the menu and resets
 * timeScale. It also stores the tips and ads toggles.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class S_buttonMenu : MonoBehaviour {

	public GameObject level;

	void OnMouseDown () {
        StartLevel();
	}

    public void StartLevel (){
        S_menuControler menu = GameObject.FindGameObjectWithTag("menuControler").GetComponent<S_menuControler>();
        Object old = GameObject.FindGameObjectWithTag("level");
        if (old != null) {
            Destroy(old);
        }
        // launchMenu counts every menu shown, including the start menu, so the first start sees 1
        // and the ad check first applies on the third menu.
        if (menu.GetNbGameLauched() % 3 == 0){

            if (!menu.NoAds){
                // Marks that an ad was offered, which lets the game-over menu enable its no-ads
                // toggle.
                menu.NotFirstAds = true;
                if (Advertisement.isReady(null)){
                    ShowOptions option = new ShowOptions();
                    option.pause = true;
                    // The game starts from the callback whatever the result, so a skipped or
                    // failed ad still starts the round.
                    option.resultCallback = result => {
                        lauchGame();
                    };
                    Advertisement.Show(null, option);
                }else {
                    lauchGame();
                }
            }else {
                lauchGame ();
            }
        }else {
            lauchGame ();
        }
    }

    private void lauchGame(){
        S_menuControler sc = GameObject.FindGameObjectWithTag ("menuControler").GetComponent<S_menuControler> ();
        Instantiate (level);
        sc.destroyMenu ();
        // Resumes normal time in case a tip left the game paused.
        Time.timeScale = 1;
    }

	public void SetTips(bool b){
		PlayerPrefs.SetInt ("notips", b?1:0);
	}

    public void SetAds(bool b){
        S_menuControler sc = GameObject.FindGameObjectWithTag ("menuControler").GetComponent<S_menuControler> ();
			sc.NoAds = b;
    }

}
