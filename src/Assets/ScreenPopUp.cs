/*
 * Tags a pop-up with its type and the full scale it opens to.
 */
using UnityEngine;

public class ScreenPopUp : MonoBehaviour {

	private Vector3 originalScale = new Vector3(1,1,1);
	
	public ScreenPopUpManager.ScreenPopUps type;

	public Vector3 getOriginalScale() {
		return originalScale;
	}
	
}
