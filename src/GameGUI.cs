/*
 * Runs one play session's HUD and rules: Update ticks score each unpaused frame, drains boost fuel
 * and fires missiles from touches inside fire_rect. OnGUI draws the game over screen, the pause
 * screen or the live HUD, depending on is_Over and is_pause. The static score, coin_count,
 * fuel_val and is_Over are shared with other scripts, and Mybike.is_boost is read and cleared
 * here. Continuing from game over saves the score with is_cont set, reloads the scene and lets
 * Awake restore it.
 */
using UnityEngine;


public class GameGUI : MonoBehaviour
{
	public Texture2D score_bg;
	public Texture2D score_tex;
	public Texture2D coin_tex;
	public Texture2D missile_tex;
	public Texture2D gameover_bg;
	public Texture2D pause_bg;
	public Texture2D lowcoins_bg;

	public Texture2D fuel;
	public Texture2D fuel_empty;
	public Texture2D fuel_full;

	public static bool is_Over;
	private bool is_pause;
	/// <summary>
	/// Fire button area in GUI coordinates, shared by the drawn button and Update's touch test.
	/// </summary>
	private Rect fire_rect;
	public static int score;
	public static int coin_count;


		public GUISkin myskin;
		public GameObject bullet;
		public Transform bullet_pos1;
		public Transform bullet_pos2;
		public Transform bullet_pos3;
		/// <summary>
		/// Boost fuel from 0 to 0.2; the value is also the fuel bar's width as a fraction of screen
		/// width.
		/// </summary>
		public static float fuel_val;
		private int bike_no;
		/// <summary>
		/// Missiles usable this run, capped per bike in Start; separate from the stored stock in
		/// PlayerPrefs.
		/// </summary>
		private int missile_count;
	
	public Texture bg;
	private bool show;
	private GUIStyle style;
	string text; 
	
		/// <summary>
		/// Runs before Start, so score is set before the first frame. It is restored only when the
		/// previous scene was left through the continue button, which sets is_cont to 1; restart
		/// and menu clear it.
		/// </summary>
		void Awake ()
		{
			if(!PlayerPrefs.HasKey("is_cont"))
				PlayerPrefs.SetInt("is_cont",0);
			if(!PlayerPrefs.HasKey("cont_score"))
				PlayerPrefs.SetInt("cont_score",0);
			if(PlayerPrefs.GetInt("is_cont")==1)
				score = PlayerPrefs.GetInt("cont_score");
			else
				score = 0;
			
		}

		void Start ()
		{
        bike_no = PlayerPrefs.GetInt("bike_no");
        style = new GUIStyle();
 
        // Popup font scales with screen width, e.g. 24 px on an 800 px wide screen.
        style.fontSize = (int)(Screen.width*0.03f);
        style.wordWrap = true;
        show = false;

        // Each bike carries at most 10, 25 or 50 missiles per run; e.g. missiles_2 of 40 on bike 1
        // gives 25, and zero or negative stock gives 0. Any other bike_no leaves missile_count at
        // its default of 0.
        if (bike_no == 0)
        {
            if (PlayerPrefs.GetInt("missiles_1") >= 10)
                missile_count = 10;
            else if (PlayerPrefs.GetInt("missiles_1") > 0)
                missile_count = PlayerPrefs.GetInt("missiles_1");
            else
                missile_count = 0;
        }




        if (bike_no == 1)
        {
            if (PlayerPrefs.GetInt("missiles_2") >= 25)
                missile_count = 25;
            else if (PlayerPrefs.GetInt("missiles_2") > 0)
                missile_count = PlayerPrefs.GetInt("missiles_2");
            else
                missile_count = 0;
        }

        if (bike_no == 2)
        {
            if (PlayerPrefs.GetInt("missiles_3") >= 50)
                missile_count = 50;
            else if (PlayerPrefs.GetInt("missiles_3") > 0)
                missile_count = PlayerPrefs.GetInt("missiles_3");
            else
                missile_count = 0;
        }

        is_Over = false;
        coin_count = 0;
        is_pause = false;

		fuel_val = 0.2f;
		fire_rect = new Rect(Screen.width*0.04f,Screen.height*0.8f,Screen.width*0.1f,Screen.height*0.15f);
		// fuel_refill first runs after 10 seconds, then every 15 seconds.
		InvokeRepeating("fuel_refill",10.0f,15.0f);


       
        if (PlayerPrefs.GetInt("no_ads") == 0)
        {
            MoodyGoogleAdmobScript.interstitial.LoadAd(new GoogleMobileAds.Api.AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice(string.Empty).Build());

        }

		}



		 /// <summary>
		 /// Adds 0.05 fuel, capped at 0.2, only while not boosting; e.g. 0.17 becomes 0.2, not
		 /// 0.22.
		 /// </summary>
		 void fuel_refill()
		{
			if(!Mybike.is_boost)
			{
				if(fuel_val+0.05f > 0.2f)
				{
					fuel_val=0.2f;
				}
				else
				{
					fuel_val+=0.05f;
				}
			}
		}

		void Update ()
		{

			// Nothing below runs on the game over or pause screen; score counts frames, not
			// seconds.
			if(!is_Over && !is_pause)
			{
				score++;
			
				if(Mybike.is_boost)
				{
					// Drain per second depends on the bike: a full 0.2 tank lasts 25 s on bike 0,
					// about 33 s on bike 1 and about 67 s on others. Boost switches off on the
					// first frame after fuel reaches zero or below.
					if(fuel_val>0)
					{
						if(bike_no==0)		
							fuel_val -=0.008f * Time.deltaTime;
						else if(bike_no==1)
							fuel_val -=0.006f * Time.deltaTime;
						else
							fuel_val -=0.003f * Time.deltaTime;
					}
					else
					{
						Mybike.is_boost = false;
					}
				}

            if (Input.GetKeyDown("escape"))
            {
                is_pause = true;
                // Timescale 0 freezes time-scaled movement; every button that leaves the pause or
                // game over screen sets it back to 1.
                Time.timeScale = 0;

            }

			// Keyboard fire spawns at bullet_pos3 without checking or spending missiles.
			if(Input.GetKeyDown("z"))
			{
                Instantiate(bullet, bullet_pos3.position, Quaternion.identity);
			}


			if(Input.touchCount > 0)
			{
				for(int i=0; i < Input.touchCount; i++)
				{
					Touch thisTouch = Input.GetTouch(i);
					Vector2 thisPos = thisTouch.position;
					// Touch y is measured from the bottom but GUI rects from the top, so it is
					// flipped before testing fire_rect.
					thisPos.y = Screen.height - thisTouch.position.y;
					
					// Only the Began phase fires, so a held finger launches one missile; several
					// fingers in the area can each fire in the same frame.
					if(fire_rect.Contains(thisPos) && thisTouch.phase == TouchPhase.Began)
					{
						if(bike_no==0)
						{
							
							if(missile_count>0)
							{
								Instantiate(bullet,bullet_pos1.position,Quaternion.identity);
								// The stored stock is spent as well, so missiles above the per-run
								// cap stay for later runs; e.g. missiles_1 of 14 and three shots
								// leave 11 stored and 7 for this run.
								PlayerPrefs.SetInt("missiles_1",PlayerPrefs.GetInt("missiles_1")-1);
								missile_count--;
								
							}
						}
						else if(bike_no==1)
						{
							
							if(missile_count>0)
							{
								Instantiate(bullet,bullet_pos2.position,Quaternion.identity);
								PlayerPrefs.SetInt("missiles_2",PlayerPrefs.GetInt("missiles_2")-1);
								missile_count--;
								
							}
							
						}
						else
						{
							if(missile_count>0)
							{
								Instantiate(bullet,bullet_pos3.position,Quaternion.identity);
								PlayerPrefs.SetInt("missiles_3",PlayerPrefs.GetInt("missiles_3")-1);
								missile_count--;
								
							}
							
						}
						
						
					}
				}
			}
			}

		}

    /// <summary>
    /// Invoked by showpopup after its delay to hide the message.
    /// </summary>
    private void hide()
    {
        show = false;
    }

    /// <summary>
    /// Shows text on the game over screen and schedules hide after time seconds.
    /// </summary>
    public void showpopup(string text, float time)
    {
        this.text = text;
        show = true;
        Invoke("hide", time);
    }


		void OnGUI ()
		{
        GUI.skin = myskin;
        // Label font follows screen width, e.g. 20 px on a 1200 px wide screen.
        myskin.customStyles[0].fontSize = Screen.width/60;
        myskin.customStyles[0].normal.textColor = Color.white;
				if(is_Over)
				{
            // The interstitial shows only when ads are on and the ad requested in Start has
            // finished loading.
            if (PlayerPrefs.GetInt("no_ads") == 0)
            {
                Debug.Log("entered");
                if (MoodyGoogleAdmobScript.interstitial.IsLoaded())
                {
                    print("loaded");
                    MoodyGoogleAdmobScript.interstitial.Show();
                }
            }


					GUI.DrawTexture(new Rect(Screen.width*0,Screen.height*0,Screen.width*1,Screen.height*1),gameover_bg);
					GUI.Label(new Rect(Screen.width*0.8f,Screen.height*0.1f,Screen.width*1,Screen.height*1),"Total Coins: ", myskin.customStyles[0]);
					GUI.Label(new Rect(Screen.width*0.9f,Screen.height*0.1f,Screen.width*1,Screen.height*1),""+PlayerPrefs.GetInt("total_coins"), myskin.customStyles[0]);
					// best_score is written here on the game over screen, ignoring scores of a
					// million or more; GameCenter later submits it.
					if(score>PlayerPrefs.GetInt("best_score") && score < 1000000)
						PlayerPrefs.SetInt("best_score",score);
					
					GUI.DrawTexture(new Rect(Screen.width*0.4f,Screen.height*0.42f,Screen.width*0.03f,Screen.width*0.03f),score_tex);
					GUI.Label(new Rect(Screen.width*0.44f,Screen.height*0.43f,Screen.width*1,Screen.height*1),""+score, myskin.customStyles[0]);
					GUI.DrawTexture(new Rect(Screen.width*0.53f,Screen.height*0.42f,Screen.width*0.03f,Screen.width*0.03f),coin_tex);
					GUI.Label(new Rect(Screen.width*0.57f,Screen.height*0.43f,Screen.width*1,Screen.height*1),""+coin_count, myskin.customStyles[0]);
					
					// Continue costs 2000 of total_coins; the score is saved under cont_score and
					// the scene reloaded, so Awake resumes from it.
					if(GUI.Button(new Rect(Screen.width*0.33f,Screen.height*0.55f,Screen.width*0.1f,Screen.width*0.1f),"",myskin.customStyles[29]))
					{
						if(PlayerPrefs.GetInt("total_coins")>=2000)
						{
							PlayerPrefs.SetInt("is_cont",1);
							PlayerPrefs.SetInt("cont_score",score);
							PlayerPrefs.SetInt("total_coins",PlayerPrefs.GetInt("total_coins")-2000);
                            // timeScale is global and survives a scene load, so it is reset before
                            // reloading.
                            Time.timeScale = 1;
							Application.LoadLevel(Application.loadedLevel);
						}
						else
						{
							showpopup("Not enough coins",3.0f);
						}
					}
					
					if(GUI.Button(new Rect(Screen.width*0.44f,Screen.height*0.55f,Screen.width*0.1f,Screen.width*0.1f),"",myskin.customStyles[16]))
					{
                        Time.timeScale = 1;
						PlayerPrefs.SetInt("is_cont",0);
						Application.LoadLevel(Application.loadedLevel);
					}
					
					if(GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.55f,Screen.width*0.1f,Screen.width*0.1f),"",myskin.customStyles[18]))
					{
                        Time.timeScale = 1;
						PlayerPrefs.SetInt("is_cont",0);
						// Loads scene index 1 rather than reloading, with is_cont cleared so a
						// later run starts at zero.
						Application.LoadLevel(1);
					}

                    if (show)
                    {
                       
                        GUI.DrawTexture(new Rect(Screen.width * 0.13f, Screen.height * 0.78f, Screen.width * 0.73f, Screen.height * 0.12f), bg);
                        GUI.Label(new Rect(Screen.width * 0.14f, Screen.height * 0.805f, Screen.width * 0.72f, Screen.height * 0.12f), text, style);

                    }



				}

				else if(is_pause)
				{
					GUI.DrawTexture(new Rect(Screen.width*0,Screen.height*0,Screen.width*1,Screen.height*1),pause_bg);
					
					GUI.DrawTexture(new Rect(Screen.width*0.38f,Screen.height*0.42f,Screen.width*0.03f,Screen.width*0.03f),score_tex);
					GUI.Label(new Rect(Screen.width*0.42f,Screen.height*0.43f,Screen.width*1,Screen.height*1),""+score, myskin.customStyles[0]);
					GUI.DrawTexture(new Rect(Screen.width*0.52f,Screen.height*0.42f,Screen.width*0.03f,Screen.width*0.03f),coin_tex);
					GUI.Label(new Rect(Screen.width*0.56f,Screen.height*0.43f,Screen.width*1,Screen.height*1),""+coin_count, myskin.customStyles[0]);

					
					if(GUI.Button(new Rect(Screen.width*0.35f,Screen.height*0.5f,Screen.width*0.09f,Screen.width*0.09f),"",myskin.customStyles[16]))
					{
                        Time.timeScale = 1;
						PlayerPrefs.SetInt("is_cont",0);
						Application.LoadLevel(Application.loadedLevel);
					}
					
					// Resume only clears the pause; score and fuel continue from where they were.
					if(GUI.Button(new Rect(Screen.width*0.45f,Screen.height*0.5f,Screen.width*0.09f,Screen.width*0.09f),"",myskin.customStyles[17]))
					{
                        Time.timeScale = 1;
						is_pause = false;
						
					}
					
					if(GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.5f,Screen.width*0.09f,Screen.width*0.09f),"",myskin.customStyles[18]))
					{
                        Time.timeScale = 1;
						PlayerPrefs.SetInt("is_cont",0);
						Application.LoadLevel(1);
					}
					
				}
				
				else
				{
					// Fuel bar: the empty frame is 0.2 of screen width and the fill is fuel_val of
					// it, e.g. fuel_val 0.1 on a 1000 px wide screen fills 100 px, half the frame.
					GUI.DrawTexture(new Rect(Screen.width*0.42f,Screen.height*0.01f,Screen.width*0.2f,Screen.height*0.11f),fuel_empty);		
					GUI.DrawTexture(new Rect(Screen.width*0.42f,Screen.height*0.015f,Screen.width*fuel_val,Screen.height*0.1f),fuel_full);		
					GUI.DrawTexture(new Rect(Screen.width*0.4f,Screen.height*0f,Screen.width*0.07f,Screen.height*0.13f),fuel);					
					
					GUI.DrawTexture(new Rect(Screen.width*0.01f,Screen.height*0.03f,Screen.width*0.15f,Screen.height*0.07f),score_bg);
					GUI.DrawTexture(new Rect(Screen.width*0.01f,Screen.height*0.035f,Screen.width*0.03f,Screen.width*0.03f),score_tex);
					GUI.Label(new Rect(Screen.width*0.045f,Screen.height*0.047f,Screen.width*1,Screen.height*1),""+score, myskin.customStyles[0]);
					
					GUI.DrawTexture(new Rect(Screen.width*0.01f,Screen.height*0.11f,Screen.width*0.15f,Screen.height*0.07f),score_bg);
					GUI.DrawTexture(new Rect(Screen.width*0.01f,Screen.height*0.116f,Screen.width*0.03f,Screen.width*0.03f),coin_tex);
					GUI.Label(new Rect(Screen.width*0.045f,Screen.height*0.125f,Screen.width*1,Screen.height*1),""+coin_count, myskin.customStyles[0]);
					
					GUI.DrawTexture(new Rect(Screen.width*0.01f,Screen.height*0.19f,Screen.width*0.15f,Screen.height*0.07f),score_bg);
					GUI.DrawTexture(new Rect(Screen.width*0.01f,Screen.height*0.191f,Screen.width*0.03f,Screen.width*0.03f),missile_tex);
					//REMAINING MISSILES
					if(bike_no==0)
						GUI.Label(new Rect(Screen.width*0.045f,Screen.height*0.205f,Screen.width*1,Screen.height*1),""+missile_count, myskin.customStyles[0]);
					else if(bike_no==1)
						GUI.Label(new Rect(Screen.width*0.045f,Screen.height*0.205f,Screen.width*1,Screen.height*1),""+missile_count, myskin.customStyles[0]);
					else
						GUI.Label(new Rect(Screen.width*0.045f,Screen.height*0.205f,Screen.width*1,Screen.height*1),""+missile_count, myskin.customStyles[0]);
					
					if(GUI.Button(new Rect(Screen.width*0.91f,Screen.height*0.01f,Screen.width*0.08f,Screen.width*0.08f),"",myskin.customStyles[15]))
					{
						is_pause = true;
                        Time.timeScale = 0;
					}
					
					
					// The fire button is drawn only while missiles remain. Its click does nothing
					// here because firing is handled by the touch test in Update over the same
					// fire_rect.
					if(missile_count>0)
					{
						if(GUI.Button(fire_rect,"",myskin.customStyles[19]))
						{
							
						}
					}
					
					if(GUI.Button(new Rect(Screen.width*0.85f,Screen.height*0.8f,Screen.width*0.1f,Screen.height*0.15f),"",myskin.customStyles[20]))
					{
						
					}
					
				}


		}

	}
