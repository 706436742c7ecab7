/*
 * A falling fruit that reports to the game manager when it hits the Player-tagged object, plays
 * the target's sprite animation and removes itself, or is removed once it falls below y -2.
 */
using UnityEngine;

public class collectFruit : MonoBehaviour {

	public GAMEMANAGER_2 game;
	
	public GameObject target;
	
	public bool badFruit;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (this.transform.position.y < -2.0f)
		{
			destroyMe();
		}
	}
	
	void destroyMe()
	{
		Destroy(this.gameObject);
	}
	
	
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag.Equals("Player"))
		{
			Debug.Log("player");
	
			if (badFruit)
			{
				game.ateBadFruit();
			}
			else
			{
			game.ateFruit();
			}

			target.GetComponent<UISpriteAnimation>().Play();
			
			destroyMe();
		}
		
	}
}
