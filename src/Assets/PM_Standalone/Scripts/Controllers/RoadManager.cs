/*
 * Builds an endless road from pooled segments laid along x. activeRoads holds segments oldest
 * first, and currentRoad is the newest. Each active frame adds at most one segment ahead of the
 * player and removes at most one behind.
 */
using UnityEngine;
using System.Collections;

public class RoadManager : MonoBehaviour {
	public GameObject roadPrefab;
	private GameObject currentRoad;
	public int roadCounter;
	public GameObject player;
	public float distanceCreate;
	public float distanceDestroy;
	public ArrayList activeRoads;
	private bool isManagerActive = true;

	void Awake () {
		// The list is made in Awake so that it exists before Start lays the first segment.
		activeRoads=new ArrayList();
	}


	void Start () {
		initilizaFirstRoad();
	}

	public void initilizaFirstRoad(){
		Transform nextRoad=PathologicalGames.PoolManager.Pools["RoadPool"].Spawn(roadPrefab.transform);
		nextRoad.transform.position=new Vector3(0,0,0);
		currentRoad=nextRoad.gameObject;
		activeRoads.Add(currentRoad);
		roadCounter++;
		log("New road added "+roadCounter);
	}

	void Update () {
		if(isManagerActive){
			updateRoads();
		}
	}

	public void updateRoads(){

		if(currentRoad!=null){
			// A new segment is placed at the current segment's creationPoint x once its endPoint
			// is less than distanceCreate ahead of the player.
			Road currentRoadC=currentRoad.GetComponent("Road") as Road;	//current road 's component
			//PROGRESS
			if((currentRoadC.endPoint.position.x-player.transform.position.x)< distanceCreate){	//CREATING ROAD BASED ON NEXT ROAD CREATION POINT
				Transform nextRoad=PathologicalGames.PoolManager.Pools["RoadPool"].Spawn(roadPrefab.transform);
				nextRoad.transform.position=new Vector3(currentRoadC.creationPoint.transform.position.x,0,0);
				currentRoad=nextRoad.gameObject;
				activeRoads.Add(currentRoad);
				roadCounter++;
				log("New road added "+roadCounter);
			}		
		}
		//DISTROY
		if(activeRoads.Count>0){
			Road road=((GameObject)activeRoads[0]).GetComponent("Road") as Road;
			// The oldest segment is removed once the player is more than distanceDestroy past its
			// endPoint.
			if((player.transform.position.x-road.endPoint.transform.position.x)> distanceDestroy){
				PathologicalGames.PoolManager.Pools["RoadPool"].Despawn(((GameObject)activeRoads[0]).transform);
				activeRoads.Remove((GameObject)activeRoads[0]);						
			}		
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
		currentRoad=null;
		roadCounter=0;
		PathologicalGames.PoolManager.Pools["RoadPool"].DespawnAll();
		activeRoads.Clear();
		// Lays the first segment at the origin again after clearing everything, so the road can
		// continue.
		initilizaFirstRoad();
	}

	private void log(string info){
		Debug.Log("RoadManager "+info);
	}
}
