using UnityEngine;

public class GameMainManager : MonoBehaviour {

	/*
	Singleton implementation
	*/
	private static GameMainManager mInstance;
	// Static Members -----------------------------------------------------------
	public static bool isActive {
		get { return mInstance != null; }
	}
	public static GameMainManager Instance {
		get {
			// Instance required for the first time, we look for it
			if( mInstance == null ) {
				mInstance = FindObjectOfType( typeof( GameMainManager ) ) as GameMainManager;

				// Object not found, we create a temporary one
				if( mInstance == null ) {
					GameObject obj = new GameObject( "GameMainManager" );
					DontDestroyOnLoad( obj );

					mInstance = obj.AddComponent<GameMainManager>();
				}
			}

			return mInstance;
		}
	}	
	/*
	End of Singleton Implementation
	*/
	
	// Initializing instance (if instance is null)
	private void Awake() {
		// No instance yet, keep this one
		if( mInstance == null ) {
			mInstance = this;                               
			DontDestroyOnLoad( this.gameObject );
		} else {
			Destroy( this.gameObject );
		}		
	}
	
	void Start () {
		setUp();
	}
	
	// setting cool stuff
	public void setUp() {
		Application.targetFrameRate = 60;
		
		GameStateManager.Instance.setGameState(GameStateManager.GameStates.HOME);
		DatabaseManager.Instance.setUp();
	}

	private void OnApplicationPause(bool pauseStatus) {
		DatabaseManager.Instance.saveGame();		
	}

	private void OnApplicationQuit() {		
		DatabaseManager.Instance.saveGame();
	}

}
