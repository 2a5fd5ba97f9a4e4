/*
 * A soldier that jumps toward the player twice and then attacks. Update arms a jump each cooldown,
 * and FixedUpdate starts the Jumping coroutine, which moves the soldier down, closer and larger.
 * After the second landing, the "stop_1" animator state triggers Attack, which costs the level a
 * life. Clicks call looseLife with the current cursor colour: a hit counts only when that colour
 * equals the remaining life, and a kill is reported to the level's difficulty.
 */
using UnityEngine;
using System.Collections;

using NinjaTap;

public class S_footman : AbstractSoldier {

	/// <summary>
	/// Passed to WaitForSeconds, so these times follow Time.timeScale.
	/// </summary>
	public float deadAnimTime = 0.65f;
	public float attackAnimTime = 0.5f;
	public float jumpingAnimTime = 0.5f;

	public float jumpCooldown = 2f;
	/// <summary>
	/// Life also picks the sprite colour from soldiersLvl and is the cursor colour value needed for
	/// a hit.
	/// </summary>
	public int lifePoint = 1;

	/// <summary>
	/// Jumps remaining, from 2 down to 0: at 2 every click is a miss, and at 0 clicks are ignored.
	/// </summary>
	private int nbJump = 2;
	private bool jump;

	private AbstractLevel level;
	private S_customCursor cursorC;
	private Animator animator;

	void Start () {
		animator = transform.GetComponentInChildren<Animator> ();
		level = GameObject.FindGameObjectWithTag ("level").GetComponent<AbstractLevel> ();
		cursorC = GameObject.FindGameObjectWithTag ("level").GetComponent<S_customCursor> ();
	}

	// Update is called once per frame
	void Update () {
		//On saute régulierement, et on actualise les temps.
		jumpCooldown -= Time.deltaTime;
		if (jumpCooldown <= 0){
			this.jump = true;
			// One jump coroutine lasts twice jumpingAnimTime, so with the defaults (0.5) a jump
			// ends 1.5 s before the next one is armed.
			this.jumpCooldown = jumpingAnimTime + 2f;
		}
	}

	void FixedUpdate() {
		if (this.jump){
			StartCoroutine(Jumping());
			this.jump = false;
		}
		// With both jumps done, Attack is called directly while the animator is in "stop_1". Attack
		// disables the collider, so it runs once even while the animator stays in "stop_1".
		if (nbJump == 0){
			if (animator.GetCurrentAnimatorStateInfo(0).IsName("stop_1") && this.gameObject.collider2D.enabled){
				Attack();
			}
		}
	}

	//Méthode onMouseDown, qui s'exécute dès qu'on a cliqué sur le gameObject:
	void OnMouseDown () {
		// Soldiers that have landed for good, or have no life left, ignore clicks.
		if (nbJump == 0 || lifePoint == 0){
			return;
		}
		looseLife (cursorC.curentColor);
	}

	private IEnumerator DestroyOnEnd(float t){
		yield return new WaitForSeconds (t);
		Destroy (this.gameObject);
	}

	public override IEnumerator Attack () {
		this.gameObject.collider2D.enabled = false;
		// Picks attack animation 0, 1 or 2; integer Range excludes 3.
		animator.SetInteger("attack", Random.Range(0, 3));
		audio.PlayOneShot (hitSound);
		// Costs the level one life point.
		level.LooseLife ();
		StartCoroutine(DestroyOnEnd (attackAnimTime));
		return null;
	}

	public override IEnumerator Jumping () {
		Vector3 pos = this.gameObject.transform.position;
		Vector3 scale = this.gameObject.transform.localScale;
		audio.PlayOneShot (jumpSound);
		// The collider stays off for the whole jump, so clicks during the jump are lost.
		this.gameObject.collider2D.enabled = false;
		animator.SetTrigger ("jumpStart");
		yield return new WaitForSeconds (this.jumpingAnimTime);
		// Each landing moves the soldier one unit down and 0.6 closer on z and scales it by 2.1,
		// so after both jumps it is about 4.41 times its spawn size.
		pos.y--;
		pos.z-=0.6f;
		scale.y *= 2.1f;
		scale.x *= 2.1f;
		this.gameObject.transform.position = pos;
		this.gameObject.transform.localScale = scale;
		animator.SetTrigger ("jumpEnd");
		yield return new WaitForSeconds (this.jumpingAnimTime);
		this.gameObject.collider2D.enabled = true;
		// Decremented only after the collider is back on, so reaching 0 is what lets FixedUpdate
		// call Attack.
		this.nbJump--;
	}

	public override void addLife(int nb){
		// Caps life at soldiersLvl.Length - 1: with lifePoint 1 and nb 7, 8 >= 6, so nb becomes 4
		// and life ends at 5.
		if (AbstractSoldier.soldiersLvl.Length <= this.lifePoint + nb){
			nb = AbstractSoldier.soldiersLvl.Length-1 - this.lifePoint;
		}
		this.lifePoint += nb;
		SpriteRenderer sprite = (SpriteRenderer)this.renderer;
		sprite.color = soldiersLvl [this.lifePoint];
	}

	public override void looseLife(TYPE_LVL_CURSOR t){
		if (this.lifePoint < 0){
			return;
		}
		int point = lifePoint;
		int kunaiType = (int)TYPE_LVL_CURSOR.DEFCOLOR;
		AudioClip clip = getDeathSound ();
		//Miss
		if (this.nbJump == 2 || lifePoint != (int)t){
			point = (int)ARCADE_POINT.MISS;
			clip = getMissSound();
			level.addMissCount();
			GameObject guiMiss = (GameObject)Resources.Load ("Prefabs/gui_miss",typeof(GameObject));
			if (guiMiss == null){
				throw new UnityException("game object 'miss' introuvable !");
			}
			Instantiate (guiMiss);
		}
		
		// Life drops on any click after the first jump, a miss included, which still scores -3.
		if (this.nbJump < 2 && this.lifePoint > 0) {
			kunaiType = (int)t;
			this.lifePoint--;
			level.AddPoint (this.nbJump, point);
			
		}
		// The pitch follows the kunai colour; before the first jump it stays at the DEFCOLOR step.
		audio.pitch = Mathf.Pow(2, kunaiType/12f);
		audio.PlayOneShot(clip);
		
		// A kill raises the difficulty and disables the collider, which also keeps FixedUpdate
		// from attacking; the death animation is 0 or 1, chosen from fixedTime.
		if (this.lifePoint <= 0) {
			level.IncreaseDificulty();
			this.gameObject.collider2D.enabled = false;
			if (this.nbJump < 2){
				animator.SetInteger ("dead", (int)(Time.fixedTime % 2));
				StartCoroutine(DestroyOnEnd (deadAnimTime));
			}else {
				StartCoroutine(DestroyOnEnd (0));
			}
		} else {
			// A survivor takes the colour of its new life and waits 2 s before its next jump.
			SpriteRenderer sprite = this.GetComponent<SpriteRenderer>();
			sprite.color = soldiersLvl[this.lifePoint];
			animator.SetTrigger ("hit");
			this.jumpCooldown = 2;
		}
	}

	/// <summary>
	/// Index 0 is the death clip and index 1 the miss clip, so deadSound needs two entries.
	/// </summary>
	public override AudioClip getDeathSound(){
		return deadSound [0];
	}
	public override AudioClip getCriticalDeathSound(){
		return deadSound [0];
	}
	public override AudioClip getMissSound (){
		return deadSound [1];
	}
}
