/*
 * Runs an arcade round. A countdown in Update spawns a soldier each time it reaches zero, and
 * soldiers report hits, misses and kills back through the AbstractLevel overrides, which change
 * the score, spawn speed and soldier level. Three life points drive the impact marks and a screen
 * blink; when they reach zero, Update calls GameOver once, which hands the kill and miss counts to
 * the menu controller. The high score is read from PlayerPrefs in Start and written back when the
 * object is destroyed.
 */
using UnityEngine;
using System.Collections;
using NinjaTap;

public class LevelArcade : AbstractLevel {

	public GameObject[] impactLoc;
    public AudioClip endSound;

	/// <summary>
	/// The remaining life count is also the index into impactLoc and posImpact in LooseLife, so
	/// impactLoc needs three entries.
	/// </summary>
	private int lifePoint = 3;
	private int score;
	private int highScore;
	private int killCount;
	private int countEnemy;
	private int countSpeed;
	private int missCount;
	private int dificulty;

	/// <summary>
	/// Kills needed before the next speed step and before the next soldier-level step; both
	/// thresholds grow as the round goes on.
	/// </summary>
	private int palierSpeed = 6;
	private int palierEnemy = 16;

	private bool endGame;

	private GUIText GUIscore;
	private GUIText GUIhighScore;
	private Vector3[] posImpact;
	private Camera mainCam;
	private Color bgColor;

    private bool tips2;

	// Use this for initialization
	void Start () {
		// init registers this level as AbstractLevel.instance and seeds spawnCooldown from
		// baseCooldown, so it runs before the rest of the setup.
		init ();
		if (impactLoc == null || impactLoc.Length.Equals(0)){
			throw new MissingComponentException("Pas d'impact !");
		}
		score = 0;
		// One position for each remaining life point, read with the same index as impactLoc.
		posImpact = new Vector3[3];
		posImpact[0] = new Vector3(-3.165f, 1.651f, -2.51f);
		posImpact[1] = new Vector3(-1.5192f, 1.374098f, -3.1f);
		posImpact[2] = new Vector3(-4.897575f,1.404332f, -3.15f);
		highScore = PlayerPrefs.GetInt("highScore", 0);
		GUIhighScore = GameObject.Find("highScore").GetComponent<GUIText>();
		GUIscore = GameObject.Find("score").GetComponent<GUIText>();
		mainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		// The starting background colour is kept so BlinkScreen and GameOver can put it back.
		bgColor = mainCam.backgroundColor;
	}
	
	// Update is called once per frame
	void Update () {
		spawnCooldown -= Time.deltaTime;
		GUIscore.text = "SCORE: " + score;
		GUIhighScore.text = "HIGHSCORE: " + highScore;
		if (spawnCooldown <= 0){
			spawnSoldier();
		}
		// endGame stops GameOver from running again on later frames, and a timeScale of 0 (while a
		// tip is shown) holds it back.
		if (lifePoint == 0 && Time.timeScale != 0 && !endGame){
			GameOver();
		}
	}

	public override void spawnSoldier(){
		// soldierLvl caps the random extra life the factory adds. The spawn point is picked from
		// the new soldier's own spawnLocation entries.
		GameObject newSoldier = FactorySoldier.createSoldier(FactorySoldier.getRandomType(dificulty), soldierLvl);
		int i = Random.Range (0, newSoldier.GetComponent<AbstractSoldier> ().spawnLocation.Length);
		newSoldier.transform.position = newSoldier.GetComponent<AbstractSoldier> ().spawnLocation [i];
		// Parenting under the level means destroying the level also removes any soldiers still
		// alive.
		newSoldier.transform.parent = this.transform;
		spawnCooldown = baseCooldown;
	}
	
	public override void GameOver () {
		this.endGame = true;
		// Sets the same camera state BlinkScreen ends with, so the end menu does not appear over a
		// blacked-out frame.
		mainCam.cullingMask = 1;
		mainCam.backgroundColor = bgColor;
		GameObject menuControler = GameObject.FindGameObjectWithTag ("menuControler");
		if (menuControler == null){
			throw new MissingComponentException("Pas menuControler !");
		}
		S_menuControler sMenu = menuControler.GetComponent<S_menuControler>();
		sMenu.launchMenu (TYPE_MENU.GAME_OVER, this.killCount, this.missCount, endSound);
	}

	public override void AddPoint(int nbJump, int lp){
		if (lifePoint == 0){
			return;
		}
        // Example: a soldier with 2 life hit after one jump gives (2 - 1) + 1 = 2 points; a miss
        // passes lp = -3, giving (-3 - 1) + 1 = -3, so the score can fall.
        int diffNbJump = (lp - nbJump) + 1; // +1 car le point de vie qui va partir est comptabilisé dans nbJump mais pas dans la difference et il manquerai donc un point
		score += diffNbJump;
		if (score > highScore){
			highScore = score;
		}
        // Tip 2 appears on the first AddPoint call of this level only.
        if (!this.tips2) {
            this.tips2 = true;
            showTip(2);
        }
	}

	public override void LooseLife(){
		if (lifePoint == 0){
			return;
		}
		// Decrementing first makes the remaining count the index, so the first lost life uses
		// impactLoc[2] and posImpact[2].
		lifePoint--;
		if (mainCam.backgroundColor != Color.white){
			StartCoroutine(BlinkScreen());
		}

		GameObject newImpact = (GameObject)Instantiate (impactLoc [lifePoint]);
		newImpact.transform.position = posImpact[lifePoint];
	}

	public override void IncreaseDificulty(){
		this.killCount++;
		countEnemy++;
		countSpeed++;
		// Every palierSpeed kills the counter resets, and the spawn interval shrinks while
		// baseCooldown is still at least 0.69.
		if (countSpeed % palierSpeed == 0){
			countSpeed = 0;
			GameObject tipsSpeed = (GameObject)Resources.Load("Prefabs/gui_speedUp", typeof(GameObject));
			if (tipsSpeed == null){
				throw new UnityException("game object 'speed' introuvable !");
			}
			if (this.baseCooldown >= 0.69){
                this.playSound (1, this.rythmSound [1]);
				GameObject go = (GameObject)Instantiate (tipsSpeed);
				// Above maxSpawnCoolDown the interval drops by 0.2. At or below it, the interval
				// drops by 0.1 until it falls under 0.8, and then by 0.01 with the max-speed
				// label.
				if (this.baseCooldown >= this.maxSpawnCoolDown){
					this.baseCooldown -= 0.2f;
				}else if (this.baseCooldown <= this.maxSpawnCoolDown){
					if (this.baseCooldown < 0.8f){
						go.guiText.text = "MAX SPEED !";
						this.baseCooldown-=0.01f;
					}else {
						this.baseCooldown-=0.1f;
						go.guiText.text = "Super Speed !";		
					}
				}
				go.transform.parent = this.transform.parent;
				StartCoroutine(DestroyOnEndTimer(go, 2f));
				// The threshold grows by integer division: 6 becomes 6 + 16/10 = 7, then 7 + 18/10
				// = 8.
				palierSpeed += ((palierSpeed + 2)*2)/10;
			}
		}
		// Every palierEnemy kills, until lvlMax is reached, soldiers gain a level, a new kunai
		// button appears and the threshold grows by 13.
		if (countEnemy % palierEnemy == 0 && soldierLvl < lvlMax){
			countEnemy = 0;
			palierEnemy += 13;
			GameObject tipsSoldier = (GameObject)Resources.Load("Prefabs/gui_newSoldier", typeof(GameObject));
			// buttonLvl is read before soldierLvl is incremented, so level 1 loads buttonLvl[1].
			GameObject button = (GameObject)Resources.Load("Prefabs/"+AbstractSoldier.buttonLvl[soldierLvl], typeof(GameObject));
			if (tipsSoldier == null){
				throw new UnityException("game object 'enemy' introuvable !");
			}
			if (button == null){
				throw new UnityException("game object 'button' introuvable !");
			}
			soldierLvl++;
			GameObject soldierTips = (GameObject)Instantiate (tipsSoldier);
            GameObject kunaiButton = (GameObject)Instantiate (button);
            // Each new soldier level also lengthens the spawn interval by 0.35.
            this.baseCooldown += 0.35f;
            kunaiButton.transform.parent = this.transform;
            soldierTips.transform.parent = this.transform.parent;
			playSound(1, this.rythmSound[3]);
			StartCoroutine(DestroyOnEndTimer(soldierTips, 2));
            if (soldierLvl == 2) {
                showTip(1);
            }
		}
	}

	private IEnumerator BlinkScreen(){
		// Blacks out the screen for one frame: mask 0 hides every layer, and mask 1 with the saved
		// colour returns after the frame ends.
		mainCam.cullingMask = 0;
		mainCam.backgroundColor = Color.black;
		yield return new WaitForEndOfFrame();
		mainCam.cullingMask = 1;
		mainCam.backgroundColor = bgColor;
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so a banner stays on screen while a tip has paused the
	/// game.
	/// </summary>
	private IEnumerator DestroyOnEndTimer(Object obj, float t){
		yield return new WaitForSeconds (t);
		Destroy (obj);
	}

	public override void addMissCount(){
		this.missCount++;
	}

	void OnDestroy(){
		// The high score is saved only here, when the level object is destroyed by the game-over
		// menu or the start button.
		AbstractLevel.instance = null;
		PlayerPrefs.SetInt ("highScore", highScore);
	}

    public void showTip(int typeTip) {
        // Tips show only when "notips" is 0 or unset. A non-zero type pauses the game until
        // TipsClic.showTip resumes it, and type 0 only resumes it.
        if (PlayerPrefs.GetInt("notips", 0) == 0) {
            if (typeTip == 0) {
                Time.timeScale = 1;
            }else {
                GameObject tips = (GameObject)Resources.Load("Prefabs/gui_tips" + typeTip, typeof(GameObject));
                Instantiate(tips);
                Time.timeScale = 0;
            }
        }
    }
}
