/*
 * Runs a shooting round with a draggable gun. The gun fires a glue shot that rises, grows and then
 * shrinks, and it must hit the bear and the gorilla while each sits at the depth the shot has
 * reached. Each frame, Update moves the shot and uses its scale to choose the current depth and
 * the scenery colliders it can hit, then calls CheckCollision. A hit goes through
 * InstantiateCollision, which shows glue on the animal or spawns a splash, and then ResetBullet
 * frees the gun. Hitting both animals wins, and an animal scale above 0.95 loses.
 */
using UnityEngine;

public class GAMEMANAGER_6V2 : MonoBehaviour {

	public GameObject winScreen;
	public GameObject loseScreen;

	public GameObject Gun;
	public GameObject Glue;
	public GameObject Bear;
	public GameObject Gorilla;
	
	public UIAtlas animalHit;
	public GameObject BearGlue;
	public GameObject GorillaGlue;

	public GameObject Parent;
	public GameObject CollisionObj;
	public Transform CollisionSpawn;
	
	public GameObject Boundary1;
	public GameObject Boundary2;
	public GameObject BulletBoundary;
	public GameObject Surroundings;
	
	public AudioSource shot;
	public AudioSource collision;

	private BoxCollider[] surroundings;

	/// <summary>
	/// Indexes into the Surroundings colliders the shot may hit at its current scale; an empty
	/// array means only the animals are tested.
	/// </summary>
	private int[] collisionItems = new int[0];
	/// <summary>
	/// Draw depths for the three bands, far to near; animals and the shot are matched on these
	/// values.
	/// </summary>
	private int[] depth = new int[3]{3, 5, 7};
	/// <summary>
	/// Depth band the shot is in; an animal counts as hit only when its widget depth equals this.
	/// Zero matches no band until Update sets it.
	/// </summary>
	private int curDepth;

	private float gluePosY;
	private float gunPosY;
	
	private float bulletOffsetX;
	private float bulletScale;
	
	private bool bulletAvailable;
	private bool bulletMove;
	
	private bool bearHit;
	private bool gorillaHit;
	
	private bool isBear;
	private bool isGorilla;
	
	private bool isEnd;

	// Use this for initialization
	void Start () {
		int initialDepth = depth[0];

		Bear.GetComponent<UIWidget>().depth = initialDepth;
		Gorilla.GetComponent<UIWidget>().depth = initialDepth;

		GetComponent<BoxCollider>().transform.position = Gun.GetComponent<BoxCollider>().transform.position;
		GetComponent<BoxCollider>().transform.localScale = Gun.GetComponent<BoxCollider>().transform.localScale;

		gluePosY = Glue.GetComponent<Transform>().position.y;
		gunPosY = Gun.GetComponent<Transform>().position.y;

		curDepth = 0;

		bulletOffsetX = .01f;

		bulletScale = .8f;

		bulletAvailable = true;
		bulletMove = false;
		bearHit = false;
		gorillaHit = false;
		
		isBear = false;
		isGorilla = false;

		isEnd = false;
	}

	void OnClick() {
		if(!isEnd)
			GunFire();
	}

	void OnMouseDrag() {
		if(!isEnd){
			Vector3 mousePos = new Vector3();
			mousePos.x = Input.mousePosition.x;
			mousePos.z = this.transform.position.z - Camera.main.transform.position.z;
			mousePos.y = gunPosY;
			float xPos = Camera.main.ScreenToWorldPoint(mousePos).x; 
			xPos = Mathf.Clamp(xPos, Boundary1.GetComponent<BoxCollider>().transform.position.x, Boundary2.GetComponent<BoxCollider>().transform.position.x);
			
			Gun.transform.position = new Vector3(xPos, gunPosY, Camera.main.ScreenToWorldPoint(mousePos).z);
			GetComponent<BoxCollider>().transform.position = new Vector3(xPos, gunPosY, Camera.main.ScreenToWorldPoint(mousePos).z);
		}
	}

	void GunFire(){
		// Update clears bulletAvailable while the shot moves and ResetBullet sets it again, so
		// clicks do nothing until the shot ends.
		if (bulletAvailable) {
			shot.Play ();
			bulletScale = .8f;

			Glue.SetActive (true);
			Glue.GetComponent<UISprite> ().spriteName = "P20_glue_state1_initial";
			Glue.transform.position = new Vector3 (Gun.transform.position.x - bulletOffsetX, gluePosY, Gun.transform.position.z);
			Glue.transform.localScale = new Vector3 (bulletScale, bulletScale);
			bulletMove = true;
		}
	}

	/// <summary>
	/// Ends the shot: hides the glue, re-enables firing and clears the scenery targets and the
	/// animal flags that InstantiateCollision reads.
	/// </summary>
	void ResetBullet(){
		Glue.SetActive (false);
		bulletMove = false;
		bulletAvailable = true;
		collisionItems = new int[0];
		isGorilla = false;
		isBear = false;
	}

	/// <summary>
	/// Sets each animal's draw depth from its x scale: above 0.5 gives 5, and above 0.75 gives 7.
	/// For example, a scale of 0.8 passes both tests and ends at 7. Above 0.95 the game is lost.
	/// </summary>
	void CheckDepth(){
		if (!isEnd) {
			if (Bear.transform.localScale.x > .5f) {
				Bear.GetComponent<UIWidget> ().depth = depth[1];
			}
			if (Bear.transform.localScale.x > .75f) {
				Bear.GetComponent<UIWidget> ().depth = depth[2];
			}
			if (Bear.transform.localScale.x > .95f) {
				GameLoss ();
			}
			if (Gorilla.transform.localScale.x > .5f) {
				Gorilla.GetComponent<UIWidget> ().depth = depth[1];
			}
			if (Gorilla.transform.localScale.x > .75f) {
				Gorilla.GetComponent<UIWidget> ().depth = depth[2];
			}
			if (Gorilla.transform.localScale.x > .95f) {
				GameLoss ();
			}
		}
	}

	/// <summary>
	/// Tests the glue against each animal, then against the scenery colliders listed in
	/// collisionItems. An animal counts only when its depth equals curDepth; overlapping it at
	/// another depth only leaves surroundings holding that animal's colliders.
	/// </summary>
	void CheckCollision(){
		BoxCollider glueCollider = Glue.GetComponent<BoxCollider>();
		BoxCollider bearCollider = Bear.GetComponent<BoxCollider>();
		BoxCollider gorillaCollider = Gorilla.GetComponent<BoxCollider>();
		
		if(glueCollider.bounds.Intersects(bearCollider.bounds)) {
			surroundings = Bear.GetComponents<BoxCollider>();
			if(Bear.GetComponent<UIWidget>().depth == curDepth){
				StopMovement(Bear);
				Bear.GetComponent<UISprite>().atlas = animalHit;
				Bear.GetComponent<UISprite>().spriteName = "P20_bear_hit";
				bearHit = true;
				isBear = true;
				InstantiateCollision(0);
			}
		}
		
		if(glueCollider.bounds.Intersects(gorillaCollider.bounds)){
			surroundings = Gorilla.GetComponents<BoxCollider>();
			if(Gorilla.GetComponent<UIWidget>().depth == curDepth){
				StopMovement(Gorilla);
				Gorilla.GetComponent<UISprite>().atlas = animalHit;
				Gorilla.GetComponent<UISprite>().spriteName = "P20_gorilla_hit";
				gorillaHit = true;
				isGorilla = true;
				InstantiateCollision(0);
			}
		}
		
		// After an animal hit, ResetBullet has already emptied collisionItems, so this block is
		// skipped. In the loop, a hit also empties the array, which ends the loop after the first
		// splash.
		if(collisionItems.Length > 0){
			surroundings = Surroundings.GetComponents<BoxCollider>();
			
			for(int ctr = 0; ctr < collisionItems.Length; ctr++){
				if(glueCollider.bounds.Intersects(surroundings[collisionItems[ctr]].bounds)){
					InstantiateCollision(collisionItems[ctr]);
				}
			}
		}
	}

	/// <summary>
	/// Shows where the glue landed and ends the shot. The splash size is the glue's x and y scale
	/// divided by a random 2 to 3.25; for example, scale 0.9 with a divisor of 3 gives 0.3.
	/// </summary>
	void InstantiateCollision(int colliderID){
		collision.Play ();
		
		float scale = Random.Range(2f, 3.25f);
		
		float scaleX = Glue.transform.localScale.x / scale;
		float scaleY = Glue.transform.localScale.y / scale;
		float scaleZ = Glue.transform.localScale.z;
		
		float pixelsPerUnit = 360;
		
		// An animal hit turns on that animal's glue overlay once and gives the first two
		// SpriteRenderers found under it the current depth as sorting order.
		if (isBear){
			if(!BearGlue.activeSelf){
				BearGlue.SetActive(true);
				SpriteRenderer[] gluePics = BearGlue.GetComponentsInChildren<SpriteRenderer>();
				gluePics[1].sortingOrder = gluePics[0].sortingOrder = curDepth;
			}
		}
		else if (isGorilla){
			if(!GorillaGlue.activeSelf){
				GorillaGlue.SetActive(true);
				SpriteRenderer[] gluePics = GorillaGlue.GetComponentsInChildren<SpriteRenderer>();
				gluePics[1].sortingOrder = gluePics[0].sortingOrder = curDepth;
			}
		}
		else {
			// Picks a random point inside the scenery collider's box by dividing its center and
			// size by 360. The right edge is pulled in by 10 first; for center.x 100 and size.x
			// 200 this gives an x between 0 and about 0.53.
			float xPos = Random.Range((surroundings[colliderID].center.x - surroundings[colliderID].size.x / 2f) / pixelsPerUnit, (surroundings[colliderID].center.x + surroundings[colliderID].size.x / 2f - 10) / pixelsPerUnit);
			float yPos = Random.Range((surroundings[colliderID].center.y - surroundings[colliderID].size.y / 2f) / pixelsPerUnit, (surroundings[colliderID].center.y + surroundings[colliderID].size.y / 2f) / pixelsPerUnit);
			
			Quaternion rotation = Quaternion.Euler(0, 0, Random.rotation.z);
			CollisionSpawn.position = new Vector3(xPos, yPos, Glue.transform.position.z);
			GameObject splash = Instantiate(CollisionObj, CollisionSpawn.position, rotation) as GameObject;
			splash.transform.parent = Parent.transform;
			splash.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
			splash.GetComponentInChildren<SpriteRenderer>().sortingOrder = curDepth;
		}
		ResetBullet();
	}

	void StopMovement(GameObject animal){
		Destroy(animal.GetComponent<UISpriteAnimation>());
		iTween.Stop(animal);
	}

	void GameLoss(){
		isEnd = true;
		StopMovement(Bear);
		StopMovement(Gorilla);
		loseScreen.SetActive(true);
		GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
	}

	void GameWin(){
		isEnd = true;
		winScreen.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		if (bearHit && gorillaHit) {
			Invoke ("GameWin", 1f);
		}

		CheckDepth ();

		if (bulletMove) {
			bulletAvailable = false;

			float posInc = 0.05f;
			float scalePosInc = 0.05f;
			float scaleNegInc = 0.12f;

			float unglueableScale = 1.25f;
			float[] nearItemsBounds = new float[2]{1.10f,1.25f};
			float[] depth7Bounds = new float[2]{0.79f,1.25f};
			float[] depth5Bounds = new float[2]{0.65f,0.79f};
			float[] depth3Bounds = new float[2]{0.20f,0.40f};

			Glue.transform.Translate (new Vector3 (0, posInc, 0));
			// The shot grows by 0.05 per frame until its y passes the boundary's y divided by
			// 3.25, then shrinks by 0.12 per frame.
			if (Glue.transform.position.y > BulletBoundary.transform.position.y / 3.25f) {
				bulletScale -= scaleNegInc;
			} else {
				bulletScale += scalePosInc;
			}
			Glue.transform.localScale = new Vector3 (bulletScale, bulletScale);
			
			Vector3 glueScale = Glue.GetComponent<Transform> ().localScale;

			if (glueScale.x > unglueableScale)
				Glue.GetComponent<UISprite> ().spriteName = "P20_glue_state2_halfway";
			
			// Scale bands pick the targets. Starting at 0.8, growing to 0.85 sets depth 7, and the
			// range 1.10 to 1.25 adds scenery items 0 to 2. Shrinking from 1.30 passes 0.70 (depth
			// 5, items 3 and 4) and 0.34 (depth 3, items 5 and 6), then reaches -0.02. Ranges are
			// open, so a scale between them keeps the previous band.
			if (glueScale.x > nearItemsBounds[0] && glueScale.x < nearItemsBounds[1]){
				collisionItems = new int[3]{0,1,2};
			}
			if (glueScale.x > depth7Bounds[0] && glueScale.x < depth7Bounds[1]){
				curDepth = depth[2];
			}
			if (glueScale.x > depth5Bounds[0] && glueScale.x < depth5Bounds[1]){
				collisionItems = new int[2]{3,4};
				curDepth = depth[1];
			}
			if (glueScale.x > depth3Bounds[0] && glueScale.x < depth3Bounds[1]){
				collisionItems = new int[2]{5,6};
				curDepth = depth[0];
			}
			
			CheckCollision();
						
			// Without a hit, the shot ends only once it overlaps BulletBoundary and its scale has
			// dropped below zero.
			if(Glue.GetComponent<BoxCollider>().bounds.Intersects(BulletBoundary.GetComponent<BoxCollider>().bounds)) {
				if(Glue.GetComponent<Transform>().localScale.x < 0)
					ResetBullet();
			}
		}
	}
}
