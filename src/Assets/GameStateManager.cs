using UnityEngine;

public class GameStateManager : MonoBehaviour {
	
	// "Own" prefix is to easy to lookup "own" logs
	private const string PRE_FIX = "GameStateManager: ";
	
	/*
	Singleton implementation
	*/
	private static GameStateManager mInstance;
	// Static Members -----------------------------------------------------------
	public static bool isActive {
		get { return mInstance != null; }
	}
	public static GameStateManager Instance {
		get {
			// Instance required for the first time, we look for it
			if( mInstance == null ) {
				mInstance = FindObjectOfType( typeof( GameStateManager ) ) as GameStateManager;
				
				// Object not found, we create a temporary one
				if( mInstance == null ) {
					GameObject obj = new GameObject( "GameStateManager" );
					DontDestroyOnLoad( obj );

					mInstance = obj.AddComponent<GameStateManager>();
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
	
	public enum GameStates {
		NONE,			// NONE: Error
		HOME,			// HOME: Home screen, time is stopped
		RUNNING,		// RUNNING: The actual game, time is running
		PAUSED,			// PAUSED: The game is paused
		NEW_GAME,		// NEW_GAME: Something is initializing at the moment
		GAME_OVER		// GAME_OVER: The game is over
	}
	
	public GameStateManager.GameStates currentGameState = GameStates.NEW_GAME;
	
	// Change game state
	public void setGameState(GameStates state) {
		switch (state) {
			case GameStates.HOME:
				Time.timeScale = 0;
				log(" >>>> Game State: " + state.ToString() + " - Time Scale: " + Time.timeScale);
				currentGameState = state;
			break;
			
			case GameStates.RUNNING:
				Time.timeScale = 1;
				log(" >>>> Game State: " + state.ToString() + " - Time Scale: " + Time.timeScale);
				currentGameState = state;
			break;
			
			case GameStates.PAUSED:
				Time.timeScale = 0;
				log(" >>>> Game State: " + state.ToString() + " - Time Scale: " + Time.timeScale);
				currentGameState = state;
			break;
			
			case GameStates.NEW_GAME:
				Time.timeScale = 0;
				log(" >>>> Game State: " + state.ToString() + " - Time Scale: " + Time.timeScale);
				currentGameState = state;
			break;

			case GameStates.GAME_OVER:
				Time.timeScale = 0;
				log(" >>>> Game State: " + state.ToString() + " - Time Scale: " + Time.timeScale);
				currentGameState = state;
			break;
			
			default:
				// NONE: Error - Make game stop!
				Time.timeScale = 0;
				log(" >>>> Game State: " + state.ToString() + " - Time Scale: " + Time.timeScale);
				currentGameState = GameStates.NONE;
			break;
		}
		
	}
	
	private void log(string info) {
		Debug.Log(PRE_FIX + info);
	}
}
