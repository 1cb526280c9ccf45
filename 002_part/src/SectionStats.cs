/*
 * Drives three stat bars under this object: Strength, Speed and Constitution. Each bar has a text
 * value and a bar whose x scale is the value divided by a maximum, and the bar's colour is set by
 * that ratio. The last values are kept in fields and applied again every frame, unless an iTween
 * component is on this object, so the bars are not rewritten while a tween runs. AddValue reads
 * the current numbers back from the text meshes, so the displayed text is the base that increments
 * are added to.
 */
using UnityEngine;

public class SectionStats : MonoBehaviour {
	
	private float strength;
	private float speed;
	private float constitution;
	/// <summary>
	/// Divisor for every ratio. With the default of 10, a value of 4 fills 40% of the bar.
	/// </summary>
	private float maxValue = 10;

	// Use this for initialization
	void Start () {
		// Sets each fill colour to opaque white before any value has been set.
		transform.Find("Strength/BarValue/Value").renderer.material.color = Color.white;
		transform.Find("Speed/BarValue/Value").renderer.material.color = Color.white;
		transform.Find("Constitution/BarValue/Value").renderer.material.color = Color.white;
	}
	
	// Update is called once per frame
	void Update () {
		// The fields start at zero, so until SetValue is called from outside, this draws empty
		// bars, and a ratio of 0 falls in the red band.
		if(this.GetComponent<iTween>() == null) {
			SetValue(strength, speed, constitution, maxValue);
		}
	}
	
	public void SetValue(float strength, float speed, float constitution, float maximumValue) {
		this.strength = strength;
		this.speed = speed;
		this.constitution = constitution;
		this.maxValue = maximumValue;
		
		transform.Find("Strength/Value").GetComponent<TextMesh>().text = strength.ToString();
		// Only x changes. The y and z scales are read back so the bar keeps its height and depth.
		// A value of 7 out of 10 gives an x scale of 0.7.
		transform.Find("Strength/BarValue").transform.localScale = new Vector3(strength / maximumValue, transform.Find("Strength/BarValue").transform.localScale.y, transform.Find("Strength/BarValue").transform.localScale.z);
		
		transform.Find("Speed/Value").GetComponent<TextMesh>().text = speed.ToString();
		transform.Find("Speed/BarValue").transform.localScale = new Vector3(speed / maximumValue, transform.Find("Speed/BarValue").transform.localScale.y, transform.Find("Speed/BarValue").transform.localScale.z);
		
		transform.Find("Constitution/Value").GetComponent<TextMesh>().text = constitution.ToString();
		transform.Find("Constitution/BarValue").transform.localScale = new Vector3(constitution / maximumValue, transform.Find("Constitution/BarValue").transform.localScale.y, transform.Find("Constitution/BarValue").transform.localScale.z);
		
		// The bands are: up to 0.4 is red, below 0.65 is yellow, and anything else is green. So
		// exactly 0.4 is red and exactly 0.65 is green. Alpha is kept. Speed and Constitution
		// below use the same bands.
		if((strength / maximumValue) <= 0.4f) {
			transform.Find("Strength/BarValue/Value").renderer.material.color = new Color(1f, 0f, 0f, transform.Find("Strength/BarValue/Value").renderer.material.color.a);
		}
		else if((strength / maximumValue) < 0.65f) {
			transform.Find("Strength/BarValue/Value").renderer.material.color = new Color(1f, 1f, 0f, transform.Find("Strength/BarValue/Value").renderer.material.color.a);	
		}
		else {
			transform.Find("Strength/BarValue/Value").renderer.material.color = new Color(0f, 1f, 0f, transform.Find("Strength/BarValue/Value").renderer.material.color.a);	
		}
		
		
		if((speed / maximumValue) <= 0.4f) {
			transform.Find("Speed/BarValue/Value").renderer.material.color = new Color(1f, 0f, 0f, transform.Find("Speed/BarValue/Value").renderer.material.color.a);
		}
		else if((speed / maximumValue) < 0.65f) {
			transform.Find("Speed/BarValue/Value").renderer.material.color = new Color(1f, 1f, 0f, transform.Find("Speed/BarValue/Value").renderer.material.color.a);	
		}
		else {
			transform.Find("Speed/BarValue/Value").renderer.material.color = new Color(0f, 1f, 0f, transform.Find("Speed/BarValue/Value").renderer.material.color.a);	
		}
		
		
		if((constitution / maximumValue) <= 0.4f) {
			transform.Find("Constitution/BarValue/Value").renderer.material.color = new Color(1f, 0f, 0f, transform.Find("Constitution/BarValue/Value").renderer.material.color.a);
		}
		else if((constitution / maximumValue) < 0.65f) {
			transform.Find("Constitution/BarValue/Value").renderer.material.color = new Color(1f, 1f, 0f, transform.Find("Constitution/BarValue/Value").renderer.material.color.a);	
		}
		else {
			transform.Find("Constitution/BarValue/Value").renderer.material.color = new Color(0f, 1f, 0f, transform.Find("Constitution/BarValue/Value").renderer.material.color.a);	
		}
	}
	
	public void AddValue(float strength, float speed, float constitution, float maximumValue) {
		// float.Parse uses the current culture and throws on text that is not a number, so the
		// Value meshes must hold the numbers SetValue wrote. For example, text 6 plus a strength
		// of 2 sets 8.
		float currentStrength = float.Parse(transform.Find("Strength/Value").GetComponent<TextMesh>().text);
		float currentSpeed = float.Parse(transform.Find("Speed/Value").GetComponent<TextMesh>().text);
		float currentConstitution = float.Parse(transform.Find("Constitution/Value").GetComponent<TextMesh>().text);
		SetValue(currentStrength + strength, currentSpeed + speed, currentConstitution + constitution, maximumValue);
	}
}
