// Stand-in for the 2D Toolkit plug-in (tk2dTextMesh, tk2dSprite, tk2dSpriteCollectionData): state only, no meshes.
using UnityEngine;

/// <summary>
/// Text mesh of 2D Toolkit. The stand-in keeps the text and colour; readers (like a TextMesh reader) read <c>text</c>.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;

	/// <summary>
	/// The real one rebuilds the mesh from text and colour; there is no mesh here.
	/// </summary>
	public void Commit()
	{
	}
}

public class tk2dSprite : MonoBehaviour
{
}

public class tk2dSpriteCollectionData
{
}
