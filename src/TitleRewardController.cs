/*
 * Runs the match finish at the chair. Its trigger collider starts disabled until EnableCollider
 * turns it on. When the player's or enemy's collider enters, that side's climb animation stops and
 * its pitch is cleared. Timed Invokes then reparent this object onto the matching chair grip after
 * half a second, move the climber down and ring the bell after one second, and call LevelManager's
 * MoneyInBank_Completed three seconds after that.
 */
using UnityEngine;
/// <summary>
///This script is a reward script, that is taking the loser [the one who's health is over] to
///the chair, and then rewarding the winner.
/// </summary>
public class TitleRewardController : MonoBehaviour 
{

	public GameObject chairGrip;
	/// <summary>
	/// Set only by the first controller to wake; any later one keeps running but is not reached
	/// through it.
	/// </summary>
	public static TitleRewardController instance;  
	BoxCollider thiscollider;
	void Awake()
	{
		if(instance==null)
		{
			instance=this;
			
		}
		// A BoxCollider is required on this object. It stays off until EnableCollider, so nothing
		// triggers early.
		thiscollider= GetComponent<BoxCollider>();
		thiscollider.enabled = false;
		
	}

    public void StartedGame()
	{

	}
	
	public void EnableCollider()
	{
		thiscollider.enabled = true;
	}
	//In this function we will check if player will collide with trigger and then animate
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "PlayerCollider")
		{
			chairGrip = GameObject.FindGameObjectWithTag("ChairGrip");
			playerAnimation.Share.stopAnimation(playerAnimation.ANIMATIONS.CLIMB);
			// Zeroes the player's x rotation while keeping y and z.
			LevelManager.instance.player.transform.localEulerAngles = new Vector3(0,LevelManager.instance.player.transform.localEulerAngles.y, LevelManager.instance.player.transform.localEulerAngles.z);
			// The 0.5 second and 1 second delays make reparenting happen before the climber moves
			// down.
			Invoke("AssignPosition", 0.5f);
			Invoke("MoveDownPlayer", 1f);
		}        
		else if((other.gameObject.tag == "EnemyCollider") || (other.gameObject.tag == "OponentTeam"))
		{
            chairGrip = GameObject.FindGameObjectWithTag("EnemyChairGrip");
            AiAnimation.Share.animator.SetBool("Climb", false);
            LevelManager.instance.enemy.transform.localEulerAngles = new Vector3(0,LevelManager.instance.enemy.transform.localEulerAngles.y, LevelManager.instance.enemy.transform.localEulerAngles.z);
			Invoke("AssignPosition", 0.5f);
			Invoke("MoveDownEnemy", 1f);
		}		 
	}
	
	void AssignPosition()
	{
		// Snaps this object onto the grip found when the trigger fired. The collider is turned off
		// so no later entry starts the sequence again.
		this.transform.parent = chairGrip.transform;
		this.transform.localPosition = Vector3.zero;
		GetComponent<BoxCollider>().enabled = false;
	}
    void victorySound()
	{
		AudioManager.instance.PlaySound("EndMatch");
		AudioManager.instance.StopSound("Crowd");
	}
	void MoveDownPlayer()
	{
       //move player down
		      playerMovement._instance.moveUp=false;
		playerMovement._instance.moveDown=true;
		
		// Shifts the ladder 1.2 units along its own left and turns the enemy 90 degrees about its
		// own down axis.
		LevelManager.instance.ladder.transform.Translate(Vector3.left * 1.2f);
		LevelManager.instance.enemy.transform.Rotate(Vector3.down * 90f);
		
	AudioManager.instance.PlaySound("BellSound");
        Invoke("EndGame", 3f);
        
	}
	void MoveDownEnemy()
	{
		AiMovement._instance.moveUp=false;
		AiMovement._instance.moveDown=true;
		LevelManager.instance.ladder.transform.Translate(Vector3.left * 1.2f);
		LevelManager.instance.player.transform.Rotate(Vector3.down * 90f);
		AudioManager.instance.PlaySound("BellSound");
        Invoke("EndGame", 3f);
        
	}
	/// <summary>
	/// Runs three seconds after either move-down call, about four seconds after the trigger.
	/// </summary>
	void EndGame()
	{                
		LevelManager.instance.MoneyInBank_Completed();
	}

	/// <summary>
	/// Stops the EndMatch sound when this controller is destroyed.
	/// </summary>
	void OnDestroy()
	{
		AudioManager.instance.StopSound ("EndMatch");
	}
}
