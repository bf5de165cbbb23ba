using UnityEngine;
using RaldeVio;

/// <summary>
/// Holds the scene references used to show one app entry with its install button.
/// </summary>
public class PelteRia_Item : MonoBehaviour
{
	public GameObject		Icon;
	public tk2dTextMesh		txtName;
	public tk2dTextMesh		txtDescription;
	public QuadButton		btnInstall;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
