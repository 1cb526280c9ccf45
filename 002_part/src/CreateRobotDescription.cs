/*
 * Its only behaviour is ChangeLanguage, which sets the TextMesh to the localized
 * "CreateRobotDescription" text; the other Unity callbacks are empty.
 */
using UnityEngine;

public class CreateRobotDescription : MonoBehaviour {
	
	public void Start () {}
	
	public void Update () {}
	
	public void OnMouseDown () {}
	
	public void OnMouseUp () {}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        TextMesh t = this.GetComponent<TextMesh>();
        t.text = localeManager.GetText("CreateRobotDescription");
    }
}
