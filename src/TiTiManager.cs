/*
 * Each frame, obstacles inside a zone in front of the character are checked: tapped ones trigger
 * an attack once, and untapped ones raise an alert indicator once. The attack chooses a clip from
 * the angle between the centre point's position and the obstacle's position. It also adds a point,
 * shortens the spawn gap every 50 points, and starts a coroutine. The coroutine destroys the
 * obstacle, plays a sound for the current level and spawns a random particle effect. An obstacle
 * that touches the character costs a life and can end the game.
 */
using UnityEngine;
using System.Collections;

public class TiTiManager : MonoBehaviour 
{
	/// <summary>
	/// Found by name in Awake; its position is the first vector in the angle that selects the
	/// attack clip.
	/// </summary>
	GameObject go_titiCenterPoint;
	/// <summary>
	/// CreateParticles picks index 0, 1 or 2, so this needs at least three prefabs.
	/// </summary>
	public GameObject[] go_particles;

	void Awake() 
	{
		go_titiCenterPoint = GameObject.Find ("TiTi_CenterPoint");
	}

	void Update() 
	{
		// The tag lookup runs every frame, so newly spawned obstacles are included.
		GameObject[] go_TotalObstacleInScene = GameObject.FindGameObjectsWithTag("t_obstacles");
		
		foreach (GameObject go_individualObstacle in go_TotalObstacleInScene) 
		{
			// The zone is x from -3 to 3 inclusive, with y strictly below 10.2.
			if(go_individualObstacle.transform.position.x >= -3)
			{
				if(go_individualObstacle.transform.position.x <= 3)
				{
					if(go_individualObstacle.transform.position.y < 10.2)
					{
						if(go_individualObstacle.GetComponent<ObstaclesManager>().b_tapped)
						{
							// The obstacle stays in the zone for several frames until the
							// coroutine destroys it, and this flag keeps the attack to one.
							if(!go_individualObstacle.GetComponent<ObstaclesManager>().b_alreadyHarmed)
							{
								// Vector3.Angle measures between the two position vectors as seen
								// from the world origin, giving 0 to 180 degrees.
								float f_Angle =  Vector3.Angle(go_titiCenterPoint.transform.position,go_individualObstacle.transform.position);
								PlayAttackAnimation(go_individualObstacle, f_Angle,go_individualObstacle.transform.position.x, go_individualObstacle.transform.position.y);
								go_individualObstacle.GetComponent<ObstaclesManager>().b_alreadyHarmed = true;
							}
						}
						else
						{
							// This flag makes GenerateAlertIndicator run only once per untapped
							// obstacle.
							if(go_individualObstacle.GetComponent<ObstaclesManager>().b_tapped == false && go_individualObstacle.GetComponent<ObstaclesManager>().b_alertIndicator == false)
							{
								go_individualObstacle.GetComponent<ObstaclesManager>().b_alertIndicator = true;
								go_individualObstacle.GetComponent<ObstaclesManager>().GenerateAlertIndicator();
							}
						}
					}
				}
			}
		}
	}

	void OnCollisionEnter(Collision c_obj)
	{
		// The obstacle is destroyed and a life is lost; GameEnd is called at zero or fewer lives,
		// and the cry sound still plays after it.
		if(c_obj.gameObject.tag == "t_obstacles")
		{
			PlayAnimation("Cry");
			Destroy(c_obj.gameObject);
			GamePlayManager.i_lives--;
			
			if(GamePlayManager.i_lives <= 0)
			{
				GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager>().GameEnd();
			}

			if (Menu.b_sound) 
			{	
				AudioManager.PlayEffects("Cry");
			}
		}
	}

	void PlayAnimation(string AnimName)
	{
		animation.wrapMode = WrapMode.Once;
		animation.Play(AnimName);
	}

	/// <summary>
	/// The sign of x chooses one of two sets of angle bands. For example, an angle of 15 gives
	/// Attack_4 at x = -1 and Attack_6 at x = 1.
	/// </summary>
	void PlayAttackAnimation(GameObject go_obstacle, float f_angle, float f_xPos, float f_yPos)
	{	
		animation.wrapMode = WrapMode.Once;

		// Only y strictly between 0 and 10.2 leads to a clip, a point and destruction.
		if(f_yPos > 0 && f_yPos < 10.2)
		{
			if(f_xPos < 0)
			{
				// On this side, an angle of exactly 0 matches no band, so no clip plays but the
				// score still rises.
				if(f_angle > 0f && f_angle <=14)
				{
					animation.Play("Attack_5");
					animation["Attack_5"].speed = 1.5f;
				}
				else if(f_angle > 14 && f_angle <=17)
				{
					animation.Play("Attack_4");
					animation["Attack_4"].speed = 1.5f;
				}
				else if(f_angle > 17 && f_angle <= 20)
				{
					animation.Play("Attack_3");
					animation["Attack_3"].speed = 1.5f;
				}
				else if(f_angle > 20 && f_angle <= 23)
				{
					animation.Play("Attack_2");
					animation["Attack_2"].speed = 1.5f;
				}
				else if(f_angle > 23 && f_angle <= 33)
				{
					animation.Play("Attack_1");
					animation["Attack_1"].speed = 1.5f;
				}
				else if(f_angle > 33 && f_angle <= 52)
				{
					animation.Play("Attack_16");
					animation["Attack_16"].speed = 1.5f;
				}
				else if(f_angle > 52 && f_angle <= 83)
				{
					animation.Play("Attack_15");
					animation["Attack_15"].speed = 1.5f;
				}
				else if(f_angle > 83 && f_angle <= 180)
				{
					animation.Play("Attack_14");
					animation["Attack_14"].speed = 1.5f;
				}
			}
			else
			{
				// On this side, any angle above 74, and also exactly 0, falls through to
				// Attack_13.
				if(f_angle > 0f && f_angle <=6)
				{
					animation.Play("Attack_5");
					animation["Attack_5"].speed = 1.5f;
				}
				else if(f_angle > 6 && f_angle <=16)
				{
					animation.Play("Attack_6");
					animation["Attack_6"].speed = 1.5f;
				}
				else if(f_angle > 16 && f_angle <= 19)
				{
					animation.Play("Attack_7");
					animation["Attack_7"].speed = 1.5f;
				}
				else if(f_angle > 19 && f_angle <= 26)
				{
					animation.Play("Attack_8");
					animation["Attack_8"].speed = 1.5f;
				}
				else if(f_angle > 26 && f_angle <= 32)
				{
					animation.Play("Attack_9");
					animation["Attack_9"].speed = 1.5f;
				}
				else if(f_angle > 32 && f_angle <= 36)
				{
					animation.Play("Attack_10");
					animation["Attack_10"].speed = 1.5f;
				}
				else if(f_angle > 36 && f_angle <= 48)
				{
					animation.Play("Attack_11");
					animation["Attack_11"].speed = 1.5f;
				}
				else if(f_angle > 48 && f_angle <= 74)
				{
					animation.Play("Attack_12");
					animation["Attack_12"].speed = 1.5f;
				}
				else
				{
					animation.Play("Attack_13");
					animation["Attack_13"].speed = 1.5f;
				}
			}
			GamePlayManager.i_score++;

			// DecreaseTimeGap is called at scores of 50, 100 and so on.
			if(GamePlayManager.i_score % 50 == 0)
			{
				GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager>().DecreaseTimeGap();
			}

			StartCoroutine(CreateParticles(go_obstacle, go_obstacle.transform.position));
		}
	}

	IEnumerator CreateParticles(GameObject go_obstacle, Vector3 pos)
	{
		int randomParticle;

		// The delay lets the attack clip start first; the position was captured beforehand for the
		// particle spawn.
		yield return new WaitForSeconds(0.15f);
		Destroy(go_obstacle);
		yield return new WaitForSeconds(.1f);
		
		if (Menu.b_sound) 
		{			
			if(GamePlayManager.i_level == 0)	//Ball Mode
				AudioManager.PlayEffects("Ball");
			if(GamePlayManager.i_level == 1)	//Balloon Mode
				AudioManager.PlayEffects("Balloon");
			if(GamePlayManager.i_level == 2)	//Bee Mode
				AudioManager.PlayEffects("Bee");
		}
		
		// The integer Range excludes its maximum, so this yields 0, 1 or 2.
		randomParticle = UnityEngine.Random.Range(0, 3);

		Instantiate(go_particles[randomParticle], pos, Quaternion.identity);
	}
}
