/*
 * Runs a food-eating round: eating ten good fruits wins, while the energy bar rises by one roughly
 * every 0.9 seconds and by five for each bad fruit; passing 97 shows the lose screen and disables
 * the spawner, player and manager objects.
 */
using UnityEngine;

public class GAMEMANAGER_2 : MonoBehaviour {

	public static int fruitLeft;
	public EnergyBar foodToEatBar;
	float timer;
	public UILabel LBLFoodLeft;
	public AudioSource goodFoodSound;
	public AudioSource badFoodSound;
	public AudioSource glassCracked;
	public Texture2D glassCrackedTex;
	public GameObject winScreen;
	public GameObject loseScreen;

	// Use this for initialization
	void Start () 
	{
		fruitLeft = 10;
		foodToEatBar.SetValueCurrent(0);
	}
	
	public void setFoodLeftLabel()
	{
		LBLFoodLeft.text = fruitLeft.ToString();
	}
	
	
	public void addToEnergyBar(int _value)
	{
		foodToEatBar.SetValueCurrent(foodToEatBar.valueCurrent + _value);
		
		// With no bad fruit, 98 one-point ticks of just over 0.9 seconds each, about 88 seconds,
		// push the value past 97.
		if(foodToEatBar.valueCurrent > 97)
		{			
			// players lose
			GameObject.Find("ObjectSpawner").SetActive(false);
			loseScreen.SetActive(true);
			glassCracked.Play();
			foodToEatBar.gameObject.GetComponent<EnergyBarToolkit.FilledRenderer3D>().texturesForeground[0].texture = glassCrackedTex;
			GameObject.FindGameObjectWithTag("Player").SetActive(false);
			GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
		}
		
	}
	
	public void ateFruit()
	{
		fruitLeft--;
		
		// Clamping keeps any extra calls after the win from driving the count below zero.
		if(fruitLeft<0)
		{
			fruitLeft = 0;
		}
		
		setFoodLeftLabel();
		
		if(fruitLeft == 0)
		{
			// players win
			GameObject.Find("ObjectSpawner").SetActive(false);
			winScreen.SetActive(true);
			GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
		}
		else
		{
			playGoodSound();
		}
	}
	
	public void ateBadFruit()
	{
		playBadSound();
		
		addToEnergyBar(5);
		setFoodLeftLabel();
	}
	
	public void playGoodSound()
	{
		goodFoodSound.Play();
	}
	
	public void playBadSound()
	{
		badFoodSound.Play();
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		timer += Time.deltaTime;

		// timer is reset to zero rather than reduced by 0.9, so each frame's leftover time is
		// dropped and ticks come slightly slower than every 0.9 seconds.
		if(timer > 0.9f)
		{
			addToEnergyBar(1);
			timer = 0;
		}
	
	}
}
