/*
 * Handles bullet hits on enemy soldiers and their return fire at the player. OnHit runs for each
 * hit and reads the struck collider's name to pick one outcome: a kill (a head shot, or a body
 * shot once the shared gotHits counter is at 1 or more), a wound that turns the soldier toward the
 * player and stops it, and per-wave alerts to partner soldiers found by tag. A kill starts
 * WaitnIncrement, which after four seconds adds 5 to the stored score, sets responsefire, clears
 * the hit state and deactivates the parent. While responsefire is set, Update calls Attack, which
 * schedules muzzle flames and firing bursts and raises GameGUI.progress until it passes 1 and the
 * game ends. OnGUI draws the blood, head-shot and end-screen overlays from the flags these methods
 * leave.
 */
using UnityEngine;
using System.Collections;

   /// <summary>
   /// The base OnHit runs after the damage and audio steps but before any collider-name check, so
   /// it runs for every hit, including kills.
   /// </summary>
   public class Hit_Body : AS_BulletHiter {
		
		/// <summary>
		/// Every soldier turns toward this object and every alerted partner does too, so it must be
		/// assigned before the first hit or Update.
		/// </summary>
		public GameObject player;
		
		/// <summary>
		/// Set only by WaitnMove and cleared by ResetHits; while it is true, a wound in OnHit no
		/// longer stops this soldier's movement.
		/// </summary>
		bool isrunning;
		/// <summary>
		/// These flags are set by WaitnIncrement from the score and wave it reads before adding to
		/// the score, and they are cleared again when its four-second wait ends.
		/// </summary>
		private bool showNextWave; 
		private bool showFinalWave;
		private bool showGameover;
		/// <summary>
		/// Latched by OnGUI once it sees showGameover, and no method here clears it; while it is
		/// true, OnGUI keeps the end screen up and WaitnIncrement leaves the parent active.
		/// </summary>
		private bool isGameOver;
		
		public Texture2D texTransparent;
    	public Texture2D texFinalWavePoint;
    	public Texture2D texGameOver;

		/// <summary>
		/// Set by a head shot and cleared by WaitnIncrement, so OnGUI shows the head-shot image for
		/// about four seconds.
		/// </summary>
		bool isHead;
		public Texture2D texHeadShot;
						
		/// <summary>
		/// Minimum seconds between shots in BulletFire; at 1, the 15 shots of one burst are spread
		/// over at least 14 seconds.
		/// </summary>
		float fireRate = 1;
		float bulletSpeed = 10.0f;
		public Gun gunshoot; 
		public Transform player_transform;
		public Transform model;
		public Transform flamePos;
		public GameObject flame;
		public Transform bulletPosition;
		/// <summary>
		/// Earliest Time.time for the next shot; it starts at 0, so the first BulletFire call that
		/// gets past its gates fires at once.
		/// </summary>
		float nextFire;
		/// <summary>
		/// Counts the shots of the current burst, from 1 to 15, and goes back to 0 when the burst
		/// ends.
		/// </summary>
		int countBullets;
		/// <summary>
		/// Static, so all instances share one counter: a hit on one soldier counts toward the next
		/// soldier hit, and any instance that runs Start or ResetHits sets it back to 0 for
		/// everyone.
		/// </summary>
		public static int  gotHits= 0;
		float distanceToPlayer;
		
		float tempspeed;
		float time;
		
		float resumeFiringTime = 10;
		
		float localSpeed = 5;
		
		bool ismoving = true;
		
		//Zombies
		bool isZombieHit;
		bool isZombieRun;
		public static bool isZombieHitPlayer;
		
		/// <summary>
		/// Damage and sound are applied on every hit. The kill branches each return early, so at
		/// most one kill happens per call; otherwise the wound branch and the wave checks may both
		/// run.
		/// </summary>
		public override void OnHit (RaycastHit hit, AS_Bullet bullet)
		{
		 	// Status is looked up on RootObject and used only when present. The force is the
		 	// bullet's forward direction times 50 to 150, and the int overload Random.Range(0, 2)
		 	// yields 0 or 1.
		 	if(RootObject.GetComponent<Status>())
			{
				RootObject.GetComponent<Status>().ApplyDamage(100, bullet.transform.forward * Random.Range(50, 150), Random.Range(0, 2));
			}
			AddAudio(hit.point);	

				base.OnHit (hit, bullet);
		
			// A head collider kills at once, whatever gotHits holds, and resets the shared counter
			// to 0.
			if((hit.collider.name == "Marine_Troop_gun_head") || (hit.collider.name == "Marine_Troop_rifle_head")) 
			{
				texHeadShot = Resources.Load("headshot") as Texture2D;
				// Movement and animation components live on the parent; the death clip depends on
				// whether the gun or the rifle head was hit.
				transform.parent.gameObject.GetComponent<iMove>().Stop();
				if(hit.collider.name == "Marine_Troop_gun_head")
				{
					transform.parent.gameObject.GetComponent<Animation>().Play("MG_Die_on_belt");
				}
				else if(hit.collider.name == "Marine_Troop_rifle_head")
				{
					transform.parent.gameObject.GetComponent<Animation>().Play("Daying_on_belt");
				}
				
				gotHits = 0;
				isHead = true;
				// Disabling a component does not stop coroutines it already started, so
				// WaitnIncrement still finishes after the line below runs.
				StartCoroutine(WaitnIncrement());
				transform.parent.gameObject.GetComponent<Hit_Body>().enabled = false;
				// responsefire is static, so clearing it stops Update from calling Attack on every
				// soldier until WaitnIncrement sets it again.
				responsefire = false;
				return;
			}
			
			
			if((hit.collider.name == "Marine_Troop_gun_body") || (hit.collider.name == "Marine_Troop_rifle_body")) 
			{
				// A body collider kills only from the second counted hit. Trace: with gotHits at
				// 0, a body hit skips this block, and the wound branch below raises gotHits to 1;
				// the next body hit finds 1 and kills.
				if(gotHits >= 1)
				{
					transform.parent.gameObject.GetComponent<iMove>().Stop();	
					if(hit.collider.name == "Marine_Troop_gun_body")
					{
						transform.parent.gameObject.GetComponent<Animation>().Play("MG_Die_on_belt");
					}
					else if(hit.collider.name == "Marine_Troop_rifle_body")
					{
						transform.parent.gameObject.GetComponent<Animation>().Play("Daying_on_belt");
					}
					
					gotHits = 0;
			
			
					StartCoroutine(WaitnIncrement());	
					responsefire = false;
			
					return;
					
				}
			}
			
			// Plain model colliders and body colliders both count as wounds; each adds 1 to
			// gotHits, so the wave checks below see 1 only on the first wound.
			if(hit.collider.name == "Marine_Troop_gun" || hit.collider.name == "Marine_Troop_rifle" || hit.collider.name == "Marine_Troop_gun_body" || hit.collider.name == "Marine_Troop_rifle_body" )
			{
					gotHits++;
					responsefire = false;
			
				//Look at the player
					transform.LookAt(player.transform);
					
					// Until WaitnMove marks the soldier as running, a wound halts it: body
					// colliders stop iMove on the parent, and the plain model colliders stop iMove
					// on this object.
					if(isrunning != true)
					{
						if(hit.collider.name == "Marine_Troop_gun_body" || hit.collider.name == "Marine_Troop_rifle_body")
						{
							transform.parent.gameObject.GetComponent<iMove>().Stop();
						}
						else
						{
							gameObject.GetComponent<iMove>().Stop();
						}
					}
			}

			
		
			// Each wave has its own pairs of tags that react to each other. Every condition needs
			// gotHits == 1, so only the first hit makes a partner turn. FindWithTag returns null
			// when no active object has that tag, as for a partner already killed; that partner
			// is skipped.
			if(PlayerPrefs.GetInt("WavePoints") == 2)
			{
				// Example: in wave 2, the first hit on a rifle soldier tagged Enemy21 turns
				// Enemy22 toward the player and stops it, but only while Enemy22's BoxCollider is
				// still enabled.
				if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy21" && GameObject.FindWithTag("Enemy22") != null && GameObject.FindWithTag("Enemy22").gameObject.GetComponent<BoxCollider>().enabled == true)
				{
						GameObject.FindWithTag("Enemy22").transform.LookAt(player.transform);
						GameObject.FindWithTag("Enemy22").gameObject.GetComponent<iMove>().Stop();
				}
				if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy22" && GameObject.FindWithTag("Enemy21") != null && GameObject.FindWithTag("Enemy21").gameObject.GetComponent<BoxCollider>().enabled == true)
				{
							GameObject.FindWithTag("Enemy21").transform.LookAt(player.transform);
							GameObject.FindWithTag("Enemy21").gameObject.GetComponent<iMove>().Stop();
				}
			}
			if(PlayerPrefs.GetInt("WavePoints") == 3)
			{
				if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy31" && GameObject.FindWithTag("Enemy32") != null && GameObject.FindWithTag("Enemy32").gameObject.GetComponent<BoxCollider>().enabled == true)
				{
						GameObject.FindWithTag("Enemy32").transform.LookAt(player.transform);
						GameObject.FindWithTag("Enemy32").gameObject.GetComponent<iMove>().Stop();
				}
				if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy32" && GameObject.FindWithTag("Enemy31") != null && GameObject.FindWithTag("Enemy31").gameObject.GetComponent<BoxCollider>().enabled == true)
				{
							GameObject.FindWithTag("Enemy31").transform.LookAt(player.transform);
							GameObject.FindWithTag("Enemy31").gameObject.GetComponent<iMove>().Stop();
				}
			}
			if(PlayerPrefs.GetInt("WavePoints") == 4)
			{

					// In wave 4, a first hit on a rifle soldier tagged Enemy alerts both Enemy21
					// and Enemy22, and the pair checks after it then work as in wave 2.
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy")
					{
						if(GameObject.FindWithTag("Enemy21") != null && GameObject.FindWithTag("Enemy21").gameObject.GetComponent<BoxCollider>().enabled == true)
						{
								GameObject.FindWithTag("Enemy21").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy21").gameObject.GetComponent<iMove>().Stop();
						}
						if(GameObject.FindWithTag("Enemy22") != null && GameObject.FindWithTag("Enemy22").gameObject.GetComponent<BoxCollider>().enabled == true)
						{
								GameObject.FindWithTag("Enemy22").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy22").gameObject.GetComponent<iMove>().Stop();
						}
					}
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy21" && GameObject.FindWithTag("Enemy22") != null && GameObject.FindWithTag("Enemy22").gameObject.GetComponent<BoxCollider>().enabled == true)
					{
								GameObject.FindWithTag("Enemy22").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy22").gameObject.GetComponent<iMove>().Stop();
					}
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy22" && GameObject.FindWithTag("Enemy21") != null && GameObject.FindWithTag("Enemy21").gameObject.GetComponent<BoxCollider>().enabled == true)
					{
							GameObject.FindWithTag("Enemy21").transform.LookAt(player.transform);
							GameObject.FindWithTag("Enemy21").gameObject.GetComponent<iMove>().Stop();
					}
			}
			if(PlayerPrefs.GetInt("WavePoints") == 5)
			{

					// Wave 5 follows the same pattern as wave 4, using the Enemy31 and Enemy32
					// pair from wave 3.
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy")
					{
						if(GameObject.FindWithTag("Enemy31") != null && GameObject.FindWithTag("Enemy31").gameObject.GetComponent<BoxCollider>().enabled == true)
						{
								GameObject.FindWithTag("Enemy31").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy31").gameObject.GetComponent<iMove>().Stop();
						}
						if(GameObject.FindWithTag("Enemy32") != null && GameObject.FindWithTag("Enemy32").gameObject.GetComponent<BoxCollider>().enabled == true)
						{
								GameObject.FindWithTag("Enemy32").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy32").gameObject.GetComponent<iMove>().Stop();
						}
					}
					
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy31" && GameObject.FindWithTag("Enemy32") != null && GameObject.FindWithTag("Enemy32").gameObject.GetComponent<BoxCollider>().enabled == true)
					{
								GameObject.FindWithTag("Enemy32").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy32").gameObject.GetComponent<iMove>().Stop();
					}
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy32" && GameObject.FindWithTag("Enemy31") != null && GameObject.FindWithTag("Enemy31").gameObject.GetComponent<BoxCollider>().enabled == true)
					{
							GameObject.FindWithTag("Enemy31").transform.LookAt(player.transform);
							GameObject.FindWithTag("Enemy31").gameObject.GetComponent<iMove>().Stop();
					}
			}
			if(PlayerPrefs.GetInt("WavePoints") == 6)
			{

					// Wave 6 uses both pairs: a hit on Enemy alerts all four tags, and each pair
					// still alerts its own partner.
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy")
					{
						if(GameObject.FindWithTag("Enemy21") != null && GameObject.FindWithTag("Enemy21").gameObject.GetComponent<BoxCollider>().enabled == true)
						{
								GameObject.FindWithTag("Enemy21").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy21").gameObject.GetComponent<iMove>().Stop();
						}
						if(GameObject.FindWithTag("Enemy22") != null && GameObject.FindWithTag("Enemy22").gameObject.GetComponent<BoxCollider>().enabled == true)
						{
								GameObject.FindWithTag("Enemy22").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy22").gameObject.GetComponent<iMove>().Stop();						
						}
						if(GameObject.FindWithTag("Enemy31") != null && GameObject.FindWithTag("Enemy31").gameObject.GetComponent<BoxCollider>().enabled == true)
						{
								GameObject.FindWithTag("Enemy31").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy31").gameObject.GetComponent<iMove>().Stop();
						}
						if(GameObject.FindWithTag("Enemy32") != null && GameObject.FindWithTag("Enemy32").gameObject.GetComponent<BoxCollider>().enabled == true)
						{
								GameObject.FindWithTag("Enemy32").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy32").gameObject.GetComponent<iMove>().Stop();
						}

					}
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy21" && GameObject.FindWithTag("Enemy22") != null && GameObject.FindWithTag("Enemy22").gameObject.GetComponent<BoxCollider>().enabled == true)
					{
								GameObject.FindWithTag("Enemy22").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy22").gameObject.GetComponent<iMove>().Stop();
					}
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy22" && GameObject.FindWithTag("Enemy21") != null && GameObject.FindWithTag("Enemy21").gameObject.GetComponent<BoxCollider>().enabled == true)
					{
							GameObject.FindWithTag("Enemy21").transform.LookAt(player.transform);
							GameObject.FindWithTag("Enemy21").gameObject.GetComponent<iMove>().Stop();
					}
					
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy31" && GameObject.FindWithTag("Enemy32") != null && GameObject.FindWithTag("Enemy32").gameObject.GetComponent<BoxCollider>().enabled == true)
					{
								GameObject.FindWithTag("Enemy32").transform.LookAt(player.transform);
								GameObject.FindWithTag("Enemy32").gameObject.GetComponent<iMove>().Stop();
					}
					if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle" && hit.collider.tag == "Enemy32" && GameObject.FindWithTag("Enemy31") != null && GameObject.FindWithTag("Enemy31").gameObject.GetComponent<BoxCollider>().enabled == true)
					{
							GameObject.FindWithTag("Enemy31").transform.LookAt(player.transform);
							GameObject.FindWithTag("Enemy31").gameObject.GetComponent<iMove>().Stop();
					}
			}
		}
		// Use this for initialization
		void Start () 
		{
			
			// An object named Player must exist when Start runs, because Update reads its position
			// every frame.
			gunshoot = transform.root.gameObject.GetComponent<Gun>();
			player_transform = GameObject.Find("Player").transform;	
	
			tempspeed = localSpeed;
			responsefire = false;
			// Each soldier that starts clears any count left by earlier hits on other soldiers.
			gotHits =0;
			
			bloodTexture = Resources.Load("LightBlood") as Texture2D;
			bloodTexture1 = Resources.Load("1") as Texture2D;
		}
		// Update is called once per frame
		void Update()
		{
			
			distanceToPlayer = Vector3.Distance(player_transform.position, transform.position);
			
			
			
			
			// Any of these cancels the scheduled Attack and flame invokes and restarts the model's
			// movement: a pause with no return fire pending and no counted hit, or game over at
			// any time.
			if((!responsefire && gotHits == 0 && GameGUI.isPause) || GameGUI.isGameOver )
			{
				isDrawBloodTexture = false;

				//Stop attacking the player - cancel the pending invokes
				CancelInvoke("Attack");
				CancelInvoke("Spark");
				CancelInvoke("Spark1");	
				model.GetComponent<iMove>().StartMove();
			}
				
			if(responsefire)
			{
				//Look at the player and attack
				transform.LookAt(player.transform);
				// Invoke with zero delay is scheduled again on every frame that responsefire is
				// set, so Attack effectively runs once per frame.
				Invoke("Attack", 0);
				model.GetComponent<iMove>().Stop();
					
					bloodTexture = Resources.Load("LightBlood") as Texture2D;
			}
		}
		
		void Attack () 
		{
			// The Slerp moves the model a fraction of 9 times the frame time toward the player.
			// Keeping only the yaw angle stops the model from tilting up or down.
			model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player_transform.position - model.position), Time.deltaTime * 9f);
			model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
			
			// resumeFiringTime starts at 10, so BulletFire begins only after 10 seconds of game
			// time. After a burst it moves to 3 seconds past the burst's end.
			if(Time.time > resumeFiringTime)
				Invoke("BulletFire", 0);

			// The IsInvoking checks allow at most one pending Spark and one pending Spark1, so
			// calling Attack every frame does not stack up flames.
			if (!IsInvoking("Spark")) Invoke("Spark", 0.2f);
			if (!IsInvoking("Spark1")) Invoke("Spark1", 0.5f);
			
			isZombieRun = false;
			
			Vector3 forward = player_transform.position - transform.position;
			
			RaycastHit hit;
			 // The ray starts 0.2 units above this object and points at the player; whatever
			 // collider it reaches first counts as a hit.
			 if(Physics.Raycast(transform.position + new Vector3(0,0.2f,0), forward ,out hit))
			 {
				var direction = hit.point - transform.position;
				var reflectDir = Vector3.Reflect(direction, hit.normal);
				Debug.DrawLine(transform.position, hit.point, Color.red);
				Debug.DrawRay(hit.point, reflectDir, Color.green);
				isDrawBloodTexture1 = true;

				// Progress rises by 0.009 per second of Attack frames, so from 0 it passes 1 after
				// about 111 seconds of fire.
				GameGUI.progress += Time.deltaTime * 0.009f;

				if(GameGUI.progress > 1 ) 
				{
					// The flag is static, so on later frames every soldier's Update also cancels
					// its invokes.
					GameGUI.isGameOver = true;
					isDrawBloodTexture = false;
					CancelInvoke("Attack");
					CancelInvoke("Spark");
					CancelInvoke("Spark1");					
				}
			 }
			 


		}
		
		void ForDrawingBloodTexture()
		{
			isDrawBloodTexture = false;
		}
		
		void Spark()
		{
			//Muzzle flame for the rifle soldier
			if(gameObject.name == "Marine_Troop_rifle")
			{
				// The flame object is destroyed almost at once. Only an object named
				// Marine_Troop_rifle reschedules Spark, every 1.1 seconds.
				Object f =Instantiate(flame,flamePos.transform.position, flamePos.transform.rotation);
		
				Destroy(f, 0.0007f);
		
				Invoke ("Spark",1.1f);
			}
			
	
		}
		
	
		void Spark1()
		{
			//Muzzle flame for the machine gun soldier
			if(gameObject.name == "Marine_Troop_gun")
			{
				// Same as Spark, but only for Marine_Troop_gun, and it repeats every 1.5 seconds.
				Object f =Instantiate(flame,flamePos.transform.position, flamePos.transform.rotation);

			
				Destroy(f, 0.0004f);

				Invoke ("Spark1",1.5f);
			}
	
		}

		
		void BulletFire ()
		{
			
			/*
			 * @method controls the fire rate and pauses firing after a burst of bullets
			 */
			if(ismoving == true && Time.time > nextFire)
			{
				isMachineFire = true;
				Quaternion l = Quaternion.LookRotation(player_transform.transform.position - transform.position);
				
				nextFire = Time.time + fireRate;
				
				countBullets++;

					
				
				// The 15th shot ends the burst. countBullets resets and firing pauses for 3
				// seconds through resumeFiringTime.
				if(countBullets > 14)
				{
					countBullets = 0;
					resumeFiringTime = 3+Time.time;
					isMachineFire = false;
				}
			} 
		}

		IEnumerator WaitnMove(RaycastHit hit) 
		{
			// Plays idle for one second, then resumes movement only if the shared counter still
			// reads 1. A rifle hit also plays Run, and isrunning is set in either case.
			GetComponent<iMove>().PlayIdle();
			yield return new WaitForSeconds(1);
			if(gotHits == 1 )
			{
				GetComponent<iMove>().StartMove();
			}	
			if(gotHits == 1 && hit.collider.name == "Marine_Troop_rifle")
			{
				GetComponent<Animation>().Play("Run");
			}
			
			isrunning = true;
			
		}
	
	
		//@Method adds and increment scores
		IEnumerator WaitnIncrement() 
		{
		
			
			// The score is read before the 5 is added, so in wave 5 a kill made at exactly 95 sets
			// showFinalWave. Each check needs the exact score for its wave.
			if(PlayerPrefs.GetInt("CurrentScore") == 5 && PlayerPrefs.GetInt("WavePoints") == 1 )
				{
					showNextWave = false;
				}
				else if(PlayerPrefs.GetInt("CurrentScore") == 20 && PlayerPrefs.GetInt("WavePoints") == 2 )
				{
					showNextWave = false;
				}
				else if(PlayerPrefs.GetInt("CurrentScore") == 40 && PlayerPrefs.GetInt("WavePoints") == 3 )
				{
					showNextWave = true;
				}
				else if(PlayerPrefs.GetInt("CurrentScore") == 65 && PlayerPrefs.GetInt("WavePoints") == 4 )
				{
					showNextWave = true;
				}
			
				else if(PlayerPrefs.GetInt("CurrentScore") == 95 && PlayerPrefs.GetInt("WavePoints") == 5 )
				{
					showFinalWave = true;
				}
				else if(PlayerPrefs.GetInt("CurrentScore") == 140 && PlayerPrefs.GetInt("WavePoints") == 6 )
				{
					showGameover = true;
				}
			yield return new WaitForSeconds(4);
			// The score grows by 5 per kill, only after the four-second wait; PlayerPrefs.Save
			// writes it to storage straight away.
			PlayerPrefs.SetInt("CurrentScore", PlayerPrefs.GetInt("CurrentScore") + 5);
			PlayerPrefs.Save();

		// isDrawBloodTexture is cleared again a few lines below in this same run, before any OnGUI
		// call. responsefire stays set, so Update starts Attack.
		responsefire = true; 
		isDrawBloodTexture = true;
		
		showNextWave = false;
		showFinalWave = false;
		showGameover = false;
		
		isHead = false;
			
		// Counts each finished kill in GameGUI.hitted.
		GameGUI.hitted++;
		
			gotHits = 0;
			isDrawBloodTexture = false;
			
			//Stop attacking the player - cancel the pending invokes
			CancelInvoke("Attack");
			CancelInvoke("Spark");
			CancelInvoke("Spark1");	
			// The parent is deactivated last, because deactivating stops the coroutines on this
			// object. After the final kill it stays, so that OnGUI keeps the score screen.
			if (!isGameOver) transform.parent.gameObject.SetActive(false);

		}

		IEnumerator wait()
        {
            // Clears the shared responsefire three seconds after the coroutine starts.
            yield return new WaitForSeconds(3);
            responsefire = false;
        }
		
	// --------------------------------------------- VIEW ON HIT---------------------------------------------------



		bool isDrawBloodTexture ;
		bool isDrawBloodTexture1 ; 
		bool isMachineFire ;
		
		Texture2D bloodTexture;
		Texture2D bloodTexture1;
		
		/// <summary>
		/// Shared by all instances: while set, every soldier's Update calls Attack and OnGUI draws
		/// the blood overlay.
		/// </summary>
		public static bool responsefire;
		
		
		
		//over all on view
		public void OnGUI()
		{
			
			
		
			//@method blood overlay after the first hit
			if(isDrawBloodTexture && gotHits == 1)
			{
				// Full-screen overlay. It uses the same bloodTexture as the responsefire overlay,
				// which Start and Update both load as LightBlood.
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bloodTexture);
			}
			
			//@method blood overlay while the soldiers fire back
			if(responsefire)
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bloodTexture);

				
			}
			
			//@method headshot texture when the enemy is hit on the head
			if(isHead)
			{
				// Centered horizontally, since 0.375 + 0.25 / 2 = 0.5. On a 1920x1080 screen the
				// rect is at x 720, y 702, and is 480 by 162.
				GUI.DrawTexture(new Rect(Screen.width*0.375f, Screen.height*0.65f, Screen.width*0.25f, Screen.height*0.15f), texHeadShot);
      		}
			  if(showGameover)
      		{
        		// Copying the flag into isGameOver keeps the end screen up after WaitnIncrement
        		// clears showGameover.
        		isGameOver = true;
      	 	}
      	 	if(isGameOver)
      	 	{
      	 		// The transparent texture covers the whole screen under the game-over image; the
      	 		// score label reads PlayerPrefs again on every GUI pass.
      	 		GUI.DrawTexture(new Rect(Screen.width*0.0f, Screen.height*0.0f, Screen.width, Screen.height), texTransparent);
            	GUI.DrawTexture(new Rect(Screen.width*0.35f, Screen.height*0.25f, Screen.width*0.3f, Screen.height*0.2f), texGameOver);
            	GUI.Label(new Rect(Screen.width*0.45f, Screen.height*0.45f, Screen.width*0.3f, Screen.height*0.1f), "Your Score: "+ PlayerPrefs.GetInt("CurrentScore"));
            	GUI.Label(new Rect(Screen.width*0.425f, Screen.height*0.6f, Screen.width*0.3f, Screen.height*0.1f), "New Map Unlocked");	
      	 	}
		}
		
		public void ResetHits()
		{
			// Clears the counter for all soldiers and lets OnHit stop this soldier on its next
			// wound again.
			gotHits = 0;
			isrunning = false;
		}

}
