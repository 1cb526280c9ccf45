/*
 * On mouse release, asks the scene's TitleManager to switch to the section chosen in the
 * inspector.
 */
using UnityEngine;

public class TravelButton : MonoBehaviour {
	
	[SerializeField]
	private TitleManager.TitleSection sectionToTravel;
	
	void OnMouseUp() {
		TitleManager manager = (TitleManager) FindObjectOfType(typeof(TitleManager));
		manager.GoToSection(sectionToTravel);
	}
}
