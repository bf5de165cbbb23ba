using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Screen conversions and small helpers. Normalised screen positions run 0..1 across the reference screen, y down
/// from the top; world units are reference pixels, y negative downwards.
/// </summary>
public static class Utility
{
	#region Screen
	/// <summary>
	/// Linear, with no translation, so it converts offsets too; z passes through.
	/// </summary>
	public static Vector3 ScreenToWorldPoint(Vector3 pos)
	{
		return new Vector3(pos.x * GlobalVariables.ScreenWidth, -pos.y * GlobalVariables.ScreenHeight, pos.z);
	}
	
	public static Vector3 WorldToScreenPoint(Vector3 pos)
	{
		return new Vector3(pos.x / GlobalVariables.ScreenWidth, -pos.y / GlobalVariables.ScreenHeight, pos.z);
	}
	
	/// <summary>
	/// Extra normalised width on each side when the screen is wider than the reference (negative when narrower);
	/// zero at the reference aspect.
	/// </summary>
	public static Vector3 GetOffsetPos()
	{
		return new Vector3((AspectRatio() - 1.0f) * 0.5f, 0.0f, 0.0f);
	}
	
	/// <summary>
	/// Scale that keeps boxes inside a screen narrower than the reference; 1 at the reference aspect or wider.
	/// </summary>
	public static float GetScaleRatio()
	{
		return Mathf.Min(1.0f, AspectRatio());
	}
	
	// screen aspect relative to the reference aspect
	static float AspectRatio()
	{
		float screenAspect = (float)Screen.width / Screen.height;
		float refAspect = (float)GlobalVariables.ScreenWidth / GlobalVariables.ScreenHeight;
		return screenAspect / refAspect;
	}
	#endregion
	
	#region Helpers
	/// <summary>
	/// Breaks the text into lines of at most charsPerLine characters, between words when bWordWrap is set
	/// (a longer word keeps its own line), else at exactly charsPerLine. Existing line breaks are kept.
	/// </summary>
	public static string lineWrap(string text, int charsPerLine, bool bWordWrap)
	{
		StringBuilder result = new StringBuilder();
		string[] lines = text.Split('\n');
		
		for (int i = 0; i < lines.Length; i++)
		{
			if (i > 0)
				result.Append('\n');
			
			if (!bWordWrap)
			{
				for (int start = 0; start < lines[i].Length; start += charsPerLine)
				{
					if (start > 0)
						result.Append('\n');
					result.Append(lines[i].Substring(start, Mathf.Min(charsPerLine, lines[i].Length - start)));
				}
				continue;
			}
			
			int lineLength = 0;
			foreach (string word in lines[i].Split(' '))
			{
				if (lineLength > 0 && lineLength + 1 + word.Length > charsPerLine)
				{
					result.Append('\n');
					lineLength = 0;
				}
				else if (lineLength > 0)
				{
					result.Append(' ');
					lineLength++;
				}
				result.Append(word);
				lineLength += word.Length;
			}
		}
		return result.ToString();
	}
	
	/// <summary>
	/// Shuffles the list in place (Fisher-Yates) and returns it.
	/// </summary>
	public static List<T> ShuffleList<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
		return list;
	}
	#endregion
}
