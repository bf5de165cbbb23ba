/*
 * Serializable value pairs: an integer two-dimensional point and a float width-and-height size.
 */
using System;
using UnityEngine;

[Serializable]
public struct Point2D{
	public int x;
	public int y;
	
	public Point2D(int _x, int _y){
		x = _x;
		y = _y;
	}
}

[Serializable]
public struct Dimension2D{
	public float width;
	public float height;
	
	public Dimension2D(float w, float h){
		width = w;
		height = h;
	}
}
