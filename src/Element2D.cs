/*
 * Exposes the required Quad2D's visibility and the renderer material's colour as two simple
 * properties.
 */
using UnityEngine;

[AddComponentMenu ( "Quad UI/UI Components/Element2D" )]
[RequireComponent(typeof(Quad2D))]
public class Element2D : EventDispatcher
{
	public Quad2D	quad;
	
	public bool Visible {
		get{return quad.visible;}
		set{quad.visible = value;}
	}
	
	public Color Tint {
		get{return renderer.material.color;}		
		set {renderer.material.color = value;}
	}
	
}
