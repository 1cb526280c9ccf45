/*
 * Button with no click behaviour. ChangeLanguage sets its TextMesh to the localized Winner text.
 */
using UnityEngine;

public class WinnerButton : MonoBehaviour
{
	
	public void Start()
	{
	}
	
	public void Update()
	{
		
	}
	
	public void OnMouseUp()
	{
	}
	
	public void ChangeLanguage() {
		LocaleManager localeMan = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		TextMesh txtMesh = GetComponent<TextMesh>();
		
		txtMesh.text = localeMan.GetText("Winner");
	}
}
