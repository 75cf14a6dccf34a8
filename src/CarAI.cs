/*
 * Drives a car along its waypoint array by facing the current waypoint each frame, setting its
 * rigidbody velocity and advancing once within one unit. At the last waypoint, a car not named
 * "Coupe" flags game over after one second; "Coupe" deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class CarAI : MonoBehaviour {
	public int speed = 70;
	
	public GameObject[] Group1;
	public GameObject[] Group2;

	public GameObject[] wayPoints;
	public GameObject EventSystem;
	public GameObject GameOverLayer;
	
	public GameObject PositionInFrontOfPlayer;
	public bool CarDisableFeature;
	bool PositionInFrontOfPlayerCrossed;
	bool hasCreatedPolice;

	bool shouldMove;
	int currentDestination;
	GameObject CurrentDestination;
	GameObject Player;
	GameObject Animal;
	bool GameOverMusicPlayed;

	void Start () {
		shouldMove = true;
		// Needs a non-empty wayPoints; the index starts at 0.
		CurrentDestination=wayPoints[currentDestination];
		if(gameObject.name!="Coupe" && PlayerPrefs.GetInt("sound")==1)
		{
			GetComponent<AudioSource>().Play();
		}else if(gameObject.name!="Coupe"){
            GetComponent<AudioSource>().Stop();
        }
        
	}
	
	void Update () {
		if(shouldMove) {
			if(gameObject.name!="Coupe") {
				if(Vector3.Distance(transform.position, PositionInFrontOfPlayer.transform.position) < 1f){
					PositionInFrontOfPlayerCrossed = true;
				}
			}
			
			if(Vector3.Distance(transform.position, CurrentDestination.transform.position) < 1f){
				SetCurrentDestination();
			}
			move(CurrentDestination);
		}
	}
	

	void move(GameObject destination) {
		transform.LookAt(CurrentDestination.transform);
		Vector3 relativeStart = transform.forward;
		Vector3 absoluteStart = relativeStart.normalized * speed;
		// Lerp yields forward times (1 + (speed-1)·deltaTime), e.g. speed 70 at deltaTime 0.02
		// gives 2.38, not speed.
		GetComponent<Rigidbody>().velocity = Vector3.Lerp(relativeStart, absoluteStart, Time.deltaTime);
	}
	
	void SetCurrentDestination(){
		// The index stops at the last waypoint, so the game-over branch runs once through
		// GameOverMusicPlayed.
		if(	currentDestination < wayPoints.Length-1 )
		{
			currentDestination ++;
		} else if( gameObject.name!="Coupe" && !GameOverMusicPlayed){
			GameOverMusicPlayed = true;
			StartCoroutine(GameIsOver());
			if(PlayerPrefs.GetInt("sound") == 1){
            }

        } else if( gameObject.name=="Coupe" ) {
			gameObject.SetActive(false);
		}
		CurrentDestination = wayPoints[currentDestination];
	}
	
	IEnumerator GameIsOver() {
		yield return new WaitForSeconds(1f);
		GameGUI.isGameOver = true;
	}
	IEnumerator DisableCar() {
		yield return new WaitForSeconds(3f);
		gameObject.SetActive(false);
	}
}
