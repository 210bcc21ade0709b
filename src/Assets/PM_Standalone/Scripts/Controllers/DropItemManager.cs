/*
 * Spawns pooled drop items at active pivot points on a random timer and launches them with random
 * force and spin, while keeping itself a fixed distance ahead of the player along x. Each active
 * frame runs follow, then cleanup, then the spawn timer. Spawned items are tracked oldest first in
 * activeDroppedItems, so cleanup only needs to look at the head of the list. increaseDifficulty
 * shortens the spawn interval and, at the top level, enables the last pivot; stopAndResetManager
 * undoes both and despawns every item in the pool.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Drop item manager. Spawns drop items at the active pivots and launches them.
/// </summary>
public class DropItemManager : MonoBehaviour {

	/// <summary>
	/// Top difficulty level. Reaching it turns on the last entry of pivots, and stopAndResetManager
	/// turns that pivot off again only while the level is still at this value.
	/// </summary>
	private const int MAX_DIFFIUCULTY_LEVEL = 8;
	public GameObject player;
	public GameObject[] pivots;
	public GameObject[] dropItemList;
	public int minTime = 1;
	public int maxTime = 5;
	public int minPower = 2000;
	public int maxPower = 10000;
	public float distanceDestroy = 10;
	public float distanceFollow = 50;
	public int difficultyLevel = 1;
	private ArrayList activeDroppedItems;
	private bool isManagerActive = true;
	private int minTimeOriginal;
	private int maxTimeOriginal;
	private float currentTimer;
	private float timer;

	// Use this for initialization
	void Awake () {
		activeDroppedItems=new ArrayList();
		// Random.Range with ints excludes the upper bound, so minTime 1 and maxTime 5 give a first
		// interval of 1 to 4 seconds.
		currentTimer=Random.Range(minTime,maxTime);
		minTimeOriginal=minTime;
		maxTimeOriginal=maxTime;
	}
	
	// Update is called once per frame
	void Update () {
		if(isManagerActive){
			updateFollow();
			updateDropItems();
			updateTimers ();
		}
	}

	/// <summary>
	/// Keeps the manager distanceFollow units ahead of the player on x only; y and z stay where
	/// they were.
	/// </summary>
	private void updateFollow(){
		transform.position=new Vector3(player.transform.position.x+distanceFollow,transform.position.y,transform.position.z);
	}

	private void updateTimers(){
		timer+=Time.deltaTime;
		if(timer>=currentTimer){
			currentTimer=Random.Range(minTime,maxTime);
			timer=0;
			// Items drop only while the player manager reports a speed above 99, and each active
			// pivot gets one item per tick.
			if(dropItemList.Length>0 && Managers.Instance.playerManager.speed>99){ //mph
				if(difficultyLevel==MAX_DIFFIUCULTY_LEVEL)
					pivots[pivots.Length-1].SetActive(true);

				for(int i=0;i<pivots.Length;i++){
						if(pivots[i].activeSelf)
							createDropItem(pivots[i]);
				}
			}
		}
	}

	public void updateDropItems(){
		// Only the oldest item is checked, so at most one item is despawned per frame. It goes
		// once the player is more than distanceDestroy (10 by default) units past it on x.
		if(activeDroppedItems.Count>0){
			GameObject d=(GameObject)activeDroppedItems[0];
			if ((player.transform.position.x - d.transform.position.x)> distanceDestroy) {
				PathologicalGames.PoolManager.Pools["DropItemPool"].Despawn(((GameObject)activeDroppedItems[0]).transform);
				activeDroppedItems.Remove((GameObject)activeDroppedItems[0]);						
			}
		}			
	}

	public GameObject createDropItem(GameObject pivot){
		// Stage 1 picks dropItemList[0], stage 2 picks index 1, and so on. From stage 11 onward
		// the prefab is chosen at random from the whole list.
		int descIndex=Managers.Instance.stageManager.stage-1;
		if(descIndex>=10)	//randomly generating
			descIndex=Random.Range(0,dropItemList.Length);

		Transform dropItem=PathologicalGames.PoolManager.Pools["DropItemPool"].Spawn(dropItemList[descIndex].transform);
		dropItem.position=new Vector3(pivot.gameObject.transform.position.x,pivot.gameObject.transform.position.y,pivot.gameObject.transform.position.z);
		dropItem.gameObject.transform.rotation =Quaternion.Euler(Random.Range(0,360),Random.Range(0,360),Random.Range(0,360));																				
		if(dropItem.gameObject.rigidbody!=null){ //no issue if it has no force shoot addded
			// Zeroing both velocities first makes the launch depend only on the force and torque
			// below, not on motion the body already had.
			dropItem.gameObject.rigidbody.velocity = Vector3.zero; // reset velocity
	        dropItem.gameObject.rigidbody.angularVelocity = Vector3.zero; //reset angular velocity								
					
			// Turns the pivot to a random yaw of -30 to 29 degrees, then pushes along its negative
			// right axis. Multiplying by mass keeps the resulting acceleration the same for light
			// and heavy items; for example, power 2000 on mass 3 gives a force of 6000.
			pivot.transform.rotation =Quaternion.Euler(pivot.transform.rotation.eulerAngles.x,Random.Range(-30,30),pivot.transform.rotation.eulerAngles.z);
			dropItem.rigidbody.AddForce(-pivot.gameObject.transform.right*(Random.Range(minPower,maxPower))*dropItem.gameObject.rigidbody.mass);
	        dropItem.rigidbody.AddTorque(new Vector3(40,40,40)*(Random.Range(minPower,maxPower))*dropItem.gameObject.rigidbody.mass);						
		}

		// Clears the crashed flag so the item starts out uncrashed; NearMissManager ignores items
		// whose flag is set.
		Crashable crashable=dropItem.GetComponent<Crashable>();
		if(crashable!=null)
			crashable.isCrashed=false;

		activeDroppedItems.Add(dropItem.gameObject);
		log("Created drop item: "+dropItem.name);
		return dropItem.gameObject;
	}


	public void increaseDifficulty(){
		if(difficultyLevel<MAX_DIFFIUCULTY_LEVEL){
			// Each level lowers maxTime by one, floored at 1, while minTime stays put. From the
			// defaults, level 5 has maxTime 1, and Random.Range(1,1) returns 1, so items then drop
			// every second.
			maxTime--;
			if(maxTime<1)
				maxTime=1;
				
			difficultyLevel++;
			log("Diffuculty increased to "+difficultyLevel);
		}
	}	

	public void startManager(){
		isManagerActive=true;
	}
	
	public void stopManager(){
		isManagerActive=false;
	}

	public void stopAndResetManager(){
		isManagerActive=false;
		timer=0;
		minTime=minTimeOriginal;
		maxTime=maxTimeOriginal;
		// This must run before difficultyLevel is reset, since the check relies on the old level.
		if(difficultyLevel==MAX_DIFFIUCULTY_LEVEL)
			pivots[pivots.Length-1].SetActive(false);
		difficultyLevel=1;

		// Despawns every item in the pool, not only the tracked ones, then clears the tracking
		// list to match.
		PathologicalGames.PoolManager.Pools["DropItemPool"].DespawnAll();
		activeDroppedItems.Clear();
	}

	private void log(string info){
	}
}
