/*
 * Runs the field-clearing task. Each active frame it compares the collision detector's counter
 * with the current field's level object count. Once that count is reached, it resets the counter,
 * credits a cleared field and calls setRandomField. setRandomField resets all fields' level
 * objects with false, calls the chosen field's again with true, points the GPS at it and restarts
 * a 120-second countdown.
 */
using UnityEngine;

public class ArableFieldManager : MonoBehaviour {
	
	public ArableFiled[] fields;
	public ArableFiled currentField;

	public bool isAllWeedCleared = false;

	private bool isManagerActive = true;

	void Start(){
		resetAllFieldWeeds(false);

	}

	void Update(){
		if(isManagerActive){
			if(!isAllWeedCleared && currentField != null){
				if(Managers.Instance.collisionDetector.collisonCounter >= currentField.level.levelObjectsCount){
					isAllWeedCleared = true;
					Managers.Instance.collisionDetector.reset();
					GameDataManager.Instance.gameData.currentFieldCleared ++;
					setRandomField();
				}
			}
		}
	}

	public void setRandomField(){
		resetAllFieldWeeds(true);
		ArableFiled newField = fields[Random.Range(0, fields.Length)];
		// Redraws until the pick differs from the current field; with only one field the repeat is
		// accepted so the loop can end.
		while(newField == currentField && fields.Length > 1){
			newField = fields[Random.Range(0, fields.Length)];
		}
		currentField = newField;
		currentField.level.resetLevelObjects(true);
		Managers.Instance.gpsManager.setGpsTarget(currentField.gameObject);
		isAllWeedCleared = false;
		
		Managers.Instance.timeManager.startCountDown(120);
	}



	public void resetAllFieldWeeds(bool active){
		foreach(ArableFiled af in fields){
			af.level.resetLevelObjects(false);
		}
	}

	public void startManager(){
		isManagerActive = true;
	}

	public void stopManager(){
		isManagerActive = false;
	}
	public void stopAndResetManager(){
		isManagerActive = false;
	}

	void log(string info){
		Debug.Log("ArableFieldManager " + info);
	}



}
