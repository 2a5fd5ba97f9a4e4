/*
 * Creates the start or game-over menu from prefabs and keeps the current one so it can be
 * destroyed when a round starts. It also counts the menus shown, which S_buttonMenu uses to space
 * out ads, holds the ad flags and sets up the advertisement service.
 */
using NinjaTap;
using UnityEngine;
using UnityEngine.Advertisements;

public class S_menuControler : MonoBehaviour {

	private GameObject currentMenu;
	private int _gameLauched = 0;

    public bool NotFirstAds{ get; set;}
    public bool NoAds{ get; set;}


	// Use this for initialization
	void Start () {
		// The start menu is shown before the ad setup, and its launch already counts as 1.
		launchMenu (TYPE_MENU.START);
        if (Advertisement.isSupported) {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("YOUR_GAME_ID", false);
        } else {
            Debug.Log("Platform not supported");
        }
	}

	public void launchMenu(TYPE_MENU t, params object[] arg){

		string nameMenu = string.Empty;
		switch (t) {
		case TYPE_MENU.GAME_OVER:
			nameMenu = "gui_menu_end";
			break;
		case TYPE_MENU.START:
			nameMenu = "gui_menu_start";
			break;
		}
		GameObject newMenu = (GameObject)Resources.Load ("Prefabs/"+nameMenu,typeof(GameObject));
		if (newMenu == null) {
			throw new UnityException ("Type " + nameMenu + " inconnue !");
		}
		currentMenu = (GameObject)Instantiate (newMenu);
		// arg passes through unchanged; for GAME_OVER it holds the kill count, the miss count and
		// the end sound, in that order.
		currentMenu.GetComponent<AbstractMenu> ().print(arg);
		// Counts every menu shown, not every round.
		_gameLauched++;
	}

	public void destroyMenu(){
		if (currentMenu != null){
			Destroy(currentMenu);
		}
	}

	public int GetNbGameLauched(){
		return _gameLauched;
	}
}
