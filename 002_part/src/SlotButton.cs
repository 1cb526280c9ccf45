/*
 * One save slot, identified by slotNumber, that works in saving or loading mode. The slot counts
 * as filled when PlayerPrefs has the key "RobotName" plus the slot number. In saving mode, a
 * filled slot asks to overwrite and an empty one saves straight away. In loading mode, only filled
 * slots respond, by showing the loaded robot.
 */
using UnityEngine;

public class SlotButton : MonoBehaviour {
	
	[SerializeField] private int slotNumber = 1;
	private bool savingMode = false;
	private bool exists = false;
	
	public bool SavingMode{
		set{
			this.savingMode = value;	
		}
		get{
			return this.savingMode;	
		}
	}
	
	public void Awake(){
		// E.g. slot 2 checks "RobotName2". This is the only place exists is set, so it reflects
		// the prefs at Awake.
		if(PlayerPrefs.HasKey("RobotName" + slotNumber)){
			this.exists = true;	
		}
	}

	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			if(savingMode){
				if(Mathf.Approximately(renderer.material.color.a, 1f)){
					GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
					if(exists){
						generalManager.StartCoroutine(generalManager.AskOverwrite(slotNumber));
					}else{
						generalManager.StartCoroutine(generalManager.SaveSlot(slotNumber));
					}
				}
			}else{
				GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
				if(exists){
					generalManager.StartCoroutine(generalManager.ShowLoadedRobot(slotNumber));	
				}
			}
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        if (exists)
        {
            // Filled slots use a texture with no locale suffix; empty slots append the current
            // locale.
            renderer.material.mainTexture = (Texture2D)Resources.Load("RobotCreator/Textures/Slots/Saved/savedSlot" + slotNumber, typeof(Texture2D));
        }
        else
        {
            renderer.material.mainTexture = (Texture2D)Resources.Load("RobotCreator/Textures/Slots/Unsaved/unsavedSlot" + slotNumber + localeManager.CurrentLocale, typeof(Texture2D));
        }
    }
}
