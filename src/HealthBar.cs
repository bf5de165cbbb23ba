/*
 * Shows a smoothed health value as a percentage label and as a bar scaled along x, using scene
 * objects found by name in Awake.
 */
using UnityEngine;

public class HealthBar : UIComponent 
{
	private GameObject playerName;
	private GameObject healthText;
	private GameObject healthbar;
	
	private float curHealth;
	private float targetHealth;
	
	public bool bNameIncluded = true;
	public bool bHealthTextIncluded = true;
	public bool bDynamicCharacterIncluded = true;
	
	void Awake()
	{
		if(bNameIncluded)
			playerName = GameObject.Find("Text_Name");
		
		if(bHealthTextIncluded)
			healthText = GameObject.Find("Text_Health");
		
		healthbar = GameObject.Find("Health");
	}
	
	void Update()
	{
		// Each frame closes about 2·deltaTime of the gap, roughly 3% at 60 fps; the cast
		// truncates, so 49.9 shows "49%" and scales the bar to 0.49.
		curHealth = Mathf.Lerp(curHealth, targetHealth , 2.0f * Time.deltaTime);
		int intHealth = (int)curHealth;
		if(healthText != null)
			healthText.GetComponent<TextMesh>().text = intHealth.ToString() + "%";
		healthbar.transform.localScale = new Vector3(intHealth / 100.0f, 1.0f, 1.0f);
    }
	
	public void SetHealth(float value)
	{
		targetHealth = value;
	}
	
	public void SetName(string name)
	{
		// This needs bNameIncluded; otherwise playerName was never looked up and is null.
		playerName.GetComponent<TextMesh>().text = name;
	}
	
	void HealthSet()
	{
		SetHealth(50.0f);
	}
}
