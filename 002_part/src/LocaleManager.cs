/*
 * Loads two pipe-separated text resources into lookup tables at Awake and serves translated
 * strings by id for the current locale. Setting CurrentLocale broadcasts ChangeLanguage to every
 * object tagged "Text" so they can refresh their text.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

public class LocaleManager : MonoBehaviour {
	
	string currentLocale = "EN";
	Hashtable localeENHash = new Hashtable();
	Hashtable localeESHash = new Hashtable();
	
	 public string CurrentLocale{
	    get{
	      return currentLocale;
	    }
	    set{
	      currentLocale = value;
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Text");
			foreach(GameObject go in gameObjects){
			  go.SendMessage("ChangeLanguage");
			}
	    }
	  }

	// Use this for initialization
	public void Awake () {
		TextAsset localeENAsset = Resources.Load("Locale/localeEN", typeof(TextAsset)) as TextAsset;
		
		StringReader reader;
		reader = new StringReader(localeENAsset.text);
		
		string line = reader.ReadLine();
		
		while(line != null){
			string[] parts = line.Split('|');
			// Only the first two fields of each line are kept; a line without '|' throws, and so
			// does a repeated id, because Hashtable.Add rejects duplicate keys.
			localeENHash.Add(parts[0], parts[1]);
			line = reader.ReadLine();
		}
		
		TextAsset localeESAsset = Resources.Load("Locale/localeES", typeof(TextAsset)) as TextAsset;
		reader = new StringReader(localeESAsset.text);
		
		line = reader.ReadLine();
		
		while(line != null){
			string[] parts = line.Split('|');
			localeESHash.Add(parts[0], parts[1]);
			line = reader.ReadLine();
		}
		
		// Assigned through the property so the saved language, EN by default, also triggers the
		// broadcast.
		CurrentLocale = 		PlayerPrefs.GetString("Language","EN");
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public string GetText(string id){
		string myText = "Undefined";
		// Any locale other than "ES" or "EN", like a missing id, yields "Undefined"; a "<br>" in
		// the stored text becomes a newline.
		if(CurrentLocale == "ES"){
			if(localeESHash.Contains(id)){
				myText = ((string)localeESHash[id]).Replace("<br>","\n");
			}
		}else if(CurrentLocale == "EN"){
			if(localeENHash.Contains(id)){
				myText = ((string)localeENHash[id]).Replace("<br>","\n");
			}
		}
		return myText;
	}
	
	public void ReloadLocale(){
		// Reassigns the same value only to rerun the setter, so text objects in a newly loaded
		// level get ChangeLanguage.
		CurrentLocale = new string(currentLocale.ToCharArray());
	}
	
	public void OnLevelWasLoaded(int level){
		ReloadLocale();
	}
	

}
