/*
 * Drives one spawned obstacle. Start sets its speed from the score, its direction and, for bees
 * and balloons, a random texture. Update moves it each frame and reacts to a tap by attaching an
 * indicator circle and halving its speed once. Hitting a named boundary object destroys it.
 */
using UnityEngine;

public class ObstaclesManager : MonoBehaviour {
	public GameObject go_indicatorCircle;
	public GameObject go_alertIndicatorCircle;
	
	public bool b_tapped;
	public bool b_alertIndicator;
	public bool b_alreadyHarmed;
	
	public Texture[] t_beeTextures;
	public Texture[] t_balloonTextures;
	
	private int i_direction = 1;
	public float f_obstacleMoveSpeed = 0.5f;
	private float f_maxObstacleMoveSpeed = 1.5f;
	void Start () {
		//Adding difficulty when points increase.
		f_obstacleMoveSpeed+=GamePlayManager.i_score/50 * (f_obstacleMoveSpeed/5);
		if(f_obstacleMoveSpeed >= f_maxObstacleMoveSpeed)
			f_obstacleMoveSpeed = f_maxObstacleMoveSpeed;
		// Outside level 2, obstacles spawned on the right move toward negative x; level 2 relies
		// on the 180 degree spawn rotation instead.
		if(GamePlayManager.i_level != 2)
		{
			if(transform.position.x > 0)
				i_direction = -1;
		}

		// Instantiate names copies with a (Clone) suffix; the texture index is 0..2 for bees and
		// 0..1 for balloons.
		if(gameObject.name == "Bee(Clone)")
		{
			int i_randomGenerator = UnityEngine.Random.Range(0,3);
			Transform t_beeBody = this.transform.Find("Bee_AnimPart/Bee_model/bee_body2");
			t_beeBody.GetComponent<SkinnedMeshRenderer>().renderer.material.mainTexture = t_beeTextures[i_randomGenerator];
		}
		if(gameObject.name == "Balloon(Clone)")
		{
			int i_randomGenerator = UnityEngine.Random.Range(0,2);
			gameObject.renderer.material.mainTexture = t_balloonTextures[i_randomGenerator];
		}
		Input.multiTouchEnabled = false;
	}
	
	void Update () {
		//Obstacles (balls ,bubbles, bees) movement.
		transform.Translate(i_direction*Vector3.right*Time.deltaTime*f_obstacleMoveSpeed);
		if(Input.touchCount == 1)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if(collider.Raycast(ray,out hit,500))
			{
				Input.multiTouchEnabled = false;
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
				if(hit.collider.gameObject.tag == "t_obstacles")
				   {
						
						//Generating green/yellow circle indicator which hits obstacle on touch
						if(!b_tapped && !b_alertIndicator)
						{
							GameObject go_indicatorObj = Instantiate(go_indicatorCircle, gameObject.transform.position + new Vector3(0,0,0.04f), Quaternion.Euler (new Vector3(0,90,0))) as GameObject;
							go_indicatorObj.transform.parent = gameObject.transform;
							f_obstacleMoveSpeed = f_obstacleMoveSpeed/2;
							b_tapped = true;
						}
						else
							if(!b_tapped && b_alertIndicator)
						{
							GameObject go_indicatorObj = Instantiate(go_indicatorCircle, gameObject.transform.position + new Vector3(0,0,0.04f), Quaternion.Euler (new Vector3(0,90,0))) as GameObject;
							go_indicatorObj.transform.parent = gameObject.transform;
							f_obstacleMoveSpeed = f_obstacleMoveSpeed/2;
							b_tapped = true;
						}
					}				 
				}
			}
		}
	}
	
	void OnCollisionEnter (Collision c_obj)
	{
		if(c_obj.gameObject.name == "BottomLimiter" || c_obj.gameObject.name == "TopLimiter" || c_obj.gameObject.name == "LeftLimiter" || c_obj.gameObject.name == "RightLimiter")
		{
			Destroy(gameObject);	
		}
	}
	/// <summary>
	/// Attaches the alert circle with the same offset and turn as the tap indicator, and sets no
	/// flags.
	/// </summary>
	public void GenerateAlertIndicator()
	{
		GameObject go_indicatorObj = Instantiate(go_alertIndicatorCircle, gameObject.transform.position + new Vector3(0,0,0.04f), Quaternion.Euler (new Vector3(0,90,0))) as GameObject;
		go_indicatorObj.transform.parent = gameObject.transform;
	}

}
