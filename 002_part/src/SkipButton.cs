/*
 * Skips a robot creator batch. A click works only at full opacity and after CanBeUsed was set
 * true. It clears the flag before starting SkipRobotCreatorBatch, so extra clicks do nothing until
 * the flag is set again.
 */
using UnityEngine;

public class SkipButton : MonoBehaviour {
	
	private bool canBeUsed = false;

	public bool CanBeUsed{
		set{
			this.canBeUsed = value;
		}
		get{
			return this.canBeUsed;
		}
	}
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f) && this.canBeUsed == true){
			this.canBeUsed = false;
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.StartCoroutine(generalManager.SkipRobotCreatorBatch());
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("SkipBatch");
    }
}
