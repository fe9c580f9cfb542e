/*
 * Runs a round by spawning obstacles on a repeating timer, picking a spawn edge and a heading for
 * each one, and keeps lives, score and level in statics that the UI and the obstacles read.
 * GameStart begins spawning and DecreaseTimeGap restarts it faster. GameEnd stops spawning and
 * clears obstacles before flagging the game over panel. ReplayGame resets the state and restarts
 * spawning, and GoHome resets it and leaves the scene.
 */
using UnityEngine;
using System.Collections;

public class GamePlayManager : MonoBehaviour {
	public GameObject[] go_obstacles;
	/// <summary>
	/// Seconds between spawns: it starts at 2, is lowered by DecreaseTimeGap and is reset by
	/// ReplayGame.
	/// </summary>
	private float f_timeGapToGenObstacles = 2f;
	
	public static int i_lives = 5;
	public static int i_maxObstaclesLimitPerScene = 30;
	public static int i_score;
	/// <summary>
	/// Selects the prefab in go_obstacles; Menu sets it to 0, 1 or 2, and level 2 gets its own
	/// spawn rules.
	/// </summary>
	public static int i_level;

	void Start () {
		Physics.IgnoreLayerCollision(8,8,true);
	}

	void GenerateObstacles () {
		GameObject[] go_obsList = GameObject.FindGameObjectsWithTag("t_obstacles");
		// No spawn happens on this tick while 30 or more tagged obstacles exist.
		if(go_obsList.Length < i_maxObstaclesLimitPerScene)
		{
			//(-11 to -6 left to right) Start Position and (6 to 11 right to left) Start Position for bubbles and balls.
			int i_xPos = 0;
			//(1 to 5 top to bottom) End Position and (11 to 15 bottom to Top) End Position for bubbles and balls.
			int i_yPos = 0;
			int i_rot = 0;
			int i_extra = 0;
							
			// Integer Random.Range excludes its max, so this is 0 or 1, and level 2 always takes
			// branch 0. Branch 0 gives x 6..10 and y 1..14; branch 1 gives x 1..5 and y 11..14.
			int i_randomGenerator = Random.Range(0,2);
			if(i_level == 2){i_randomGenerator = 0;}
			if(i_randomGenerator == 0)
			{
				i_xPos = Random.Range(6,11);
				i_yPos = Random.Range(1,15);
			}else
			{
				i_xPos = Random.Range(1,6);
				i_yPos = Random.Range(11,15);
			}
			// Half the spawns are mirrored to negative x; unmirrored level 2 spawns get a 180
			// degree turn about y instead.
			int i_invertObstacleDir = Random.Range(0,2);
			if(i_invertObstacleDir == 1)
				i_xPos = -i_xPos;
			else
				if(i_level == 2){i_extra = 180;}

			i_rot = GetObstacleAngle(i_xPos,i_yPos);
			if(i_level != 2)
				Instantiate(go_obstacles[i_level],
				            new Vector3(i_xPos,i_yPos,0),
				            Quaternion.Euler(new Vector3(0,0,i_rot)));
			else
				Instantiate(go_obstacles[i_level],
				            new Vector3(i_xPos,i_yPos,0),
				            Quaternion.Euler(new Vector3(0,i_extra,i_rot)));
		}		
	}
		
	/// <summary>
	/// Picks a random z rotation from the region of the spawn point and returns 0 outside every
	/// region; with integer inputs, y 6 and 7 fall in the second band. Example: x -8, y 3 gives a
	/// value in 15..60.
	/// </summary>
	int GetObstacleAngle(int xPos,int yPos)
	{	
		int i_rotVal = 0;		
		if(xPos >= 6 && xPos <= 11)
		{
			if(yPos >= 1 && yPos <= 5)
				i_rotVal = Random.Range(-60,-5);
			else if(yPos > 5 && yPos <= 7.5f)
				i_rotVal = Random.Range(-15,40);
			else if(yPos > 7.5f && yPos <= 10)
				i_rotVal = Random.Range(5,46);
			else if(yPos > 10 && yPos <= 15)
				i_rotVal = Random.Range(30,55);
		}
		else if(xPos <= -6 && xPos >= -11)
		{			
			if(yPos >= 1 && yPos <= 5)
				i_rotVal = Random.Range(15,61);
			else if(yPos > 5 && yPos <= 7.5f)
				i_rotVal = Random.Range(-30,16);
			else if(yPos > 7.5f && yPos <= 10)
				i_rotVal = Random.Range(-45,-4);
			else if(yPos > 10 && yPos <= 15)
				i_rotVal = Random.Range(-60,-20);
		}
		else if(xPos < 6 && xPos > -6 && yPos >= 10 && yPos <= 15)
		{
			if(xPos <= 6 && xPos >= 3)
				i_rotVal = Random.Range(45,70);
			else if(xPos < 3 && xPos > 0)
				i_rotVal = Random.Range(40,70);
			else if(xPos == 0)
				i_rotVal = Random.Range(-105,-75);
			else if(xPos < 0 && xPos >= -1)
				i_rotVal = Random.Range(-80,-50);
			else if(xPos < -1 && xPos >= -3)
				i_rotVal = Random.Range(-60,-30);
			else if(xPos >= -6 && xPos <= -3)
				i_rotVal = Random.Range(-20,-46);
		}
		return i_rotVal;
	}
	
	public void GameStart()
	{
		InvokeRepeating("GenerateObstacles",0.1f,f_timeGapToGenObstacles);
		GameObject.FindGameObjectWithTag("t_titi").animation.Play("Laugh");
		GameObject.FindGameObjectWithTag("t_titi").animation["Laugh"].wrapMode = WrapMode.Once;
		if(Menu.b_sound)
			AudioManager.PlayEffects("Laugh");
	}

	public void GameEnd()
	{
		CancelInvoke("GenerateObstacles");
		GameObject[] go_obsList = GameObject.FindGameObjectsWithTag("t_obstacles");
		foreach(GameObject go_toDestroy in go_obsList)
		{
			Destroy(go_toDestroy);
		}
		StartCoroutine(ShowGameOverWindow());
	}
	
	IEnumerator ShowGameOverWindow()
	{
		yield return new WaitForSeconds(0.8f);
		GamePlayUI.b_slideDown = true;
		GamePlayUI.b_gameOver = true;
	}
	
	/// <summary>
	/// Restarts the timer so the new gap applies. Each call takes 0.1 off while the gap is above 1,
	/// so 2 becomes 1.9; otherwise it pins the gap to 1.
	/// </summary>
	public void DecreaseTimeGap()
	{
		CancelInvoke("GenerateObstacles");
		if(f_timeGapToGenObstacles > 1f)
			f_timeGapToGenObstacles -= 0.1f;
		else
			f_timeGapToGenObstacles = 1f;
		InvokeRepeating("GenerateObstacles",0f,f_timeGapToGenObstacles);
	}

	/// <summary>
	/// Clears obstacles and resets the statics and the gap before spawning resumes after 0.2
	/// seconds.
	/// </summary>
	public void ReplayGame(int level)
	{
		GameObject[] go_obsList = GameObject.FindGameObjectsWithTag("t_obstacles");
		foreach(GameObject go_toDestroy in go_obsList)
		{
			Destroy(go_toDestroy);
		}

		CancelInvoke("GenerateObstacles");
		i_lives = 5;
		i_score = 0;
		i_level = level;
		f_timeGapToGenObstacles = 2f;
		GameObject.FindGameObjectWithTag("t_titi").animation.Play("Laugh");
		GameObject.FindGameObjectWithTag("t_titi").animation["Laugh"].wrapMode = WrapMode.Once;
		if(Menu.b_sound)
			AudioManager.PlayEffects("Laugh");
		InvokeRepeating("GenerateObstacles",0.2f,f_timeGapToGenObstacles);
	}

	public void GoHome()
	{
		i_lives = 5;
		i_score = 0;
		i_level = 0;
		// The statics outlive scene loads, so they are reset here. The AudioManager object that
		// Menu kept alive is destroyed before the previous build scene loads.
		Destroy(GameObject.Find("AudioManager"));
		Application.LoadLevel(Application.loadedLevel - 1);
	}
}
