/*
 * A central registry of the scene's managers, input components and detectors, which other scripts
 * reach through Managers.Instance. Like the other singletons, it survives scene loads and destroys
 * duplicates. resetManagers returns the camera, input, vehicle buttons and the player, time, GPS
 * and field managers to a stopped state. startManagers starts the player, time, GPS and field
 * managers again. Neither touches the bus stop, cargo or difficulty managers.
 */
using UnityEngine;

public class Managers : MonoBehaviour {

	public Camera camera;
	public DropItemManager dropItemManager;
	public FollowManager followManager;
	public PlayerManager playerManager;
	public RoadManager roadManager;
	public TimeManager timeManager;
	public DifficultyManager difficultyManager;
	public NearMissManager nearMissManager;
	public StageManager stageManager;
	public LevelManager levelManager;
	public CargoManager cargoManager;
	public GpsManager gpsManager;
	public BusStopManager busStopManager;
	public ArableFieldManager arableFieldManager;
	public GameEndManager gameEndManager;
	public GameStartManager gameStartManager;

	public CarControlInput carControlInput;
	public CarSteeringWheel carSteeringWheel;
	public BtnVehicle[] buttonsVehicle;

	public CrashDetector crashDetector;
	public FallDetector fallDetector;
	public CollisionDetector collisionDetector;
	public CargoDetector cargoDetector;


	private static Managers mInstance = null;
	public static bool isActive
	{
		get
		{
			return (mInstance != null);
		}
	}
	
	public static Managers Instance{
		get{
			if(mInstance == null){
				// A component created below has none of the references above assigned.
				mInstance = FindObjectOfType(typeof(Managers)) as Managers;
				if(mInstance == null){
					GameObject go = new GameObject("Managers");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Managers>();
				}
			}
			return mInstance;
		}
	}

	void Awake () {
		if(mInstance == null){
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
	}

	public void resetDetecors(){
		// Only the collision detector is reset; the crash and fall detectors keep their counters
		// and flags.
		collisionDetector.reset();
		log("Resetting detectors...");
	}

	public void resetManagers(){
		// Expects a CamSmoothFollow on the camera's GameObject.
		this.camera.gameObject.GetComponent<CamSmoothFollow>().resetAll();
		
		carControlInput.reset();
		carSteeringWheel.reset();
		
		foreach(BtnVehicle btnVehicle in buttonsVehicle){
			btnVehicle.reset();
		}
		
		playerManager.stopAndResetManager();
		
		timeManager.stopAndResetManager();
		
		gpsManager.stopAndResetManager();
		
		arableFieldManager.stopAndResetManager();
		
		log("Resetting managers...");
	}

	public void startManagers(){
		playerManager.startManager();
		
		timeManager.startManager();

		gpsManager.startManager();

		arableFieldManager.startManager();

		log("Starting managers...");
	}

	void log(string info){
		Debug.Log("Managers: " + info);
	}

}
