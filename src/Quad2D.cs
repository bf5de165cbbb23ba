/*
 * Lets a quad mesh show a rectangle cut from its material's main texture, chosen in pixels. Awake
 * caches the renderer, filter and optional mesh collider and records the mesh's local bounds size,
 * which MoveUV then treats as the rectangle's pixel width and height. UV takes a top-left pixel,
 * builds the four corner UVs through CalcUV and writes them to this object's mesh.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[AddComponentMenu("Quad UI/Quad2D")]
public sealed class Quad2D : MonoBehaviour
{
    private MeshFilter _meshFilter;
    private MeshRenderer _renderer;
    private Collider _collider;
    private Dimension2D _dimensions;

    private bool _visible = true;
    public bool OldUV = false;

    private void Awake()
    {
        CacheComponents();

        // Mesh bounds are read only once here, so later changes to the mesh do not update
        // dimensions.
        _dimensions = new Dimension2D(_meshFilter.mesh.bounds.size.x, _meshFilter.mesh.bounds.size.y);
    }
    public void CacheComponents()
    {
        _renderer = (MeshRenderer)GetComponent(typeof(MeshRenderer));
        _meshFilter = (MeshFilter)GetComponent(typeof(MeshFilter));
        _collider = (MeshCollider)GetComponent(typeof(MeshCollider));
    }

    public Collider collider
    {
        get { return _collider; }
    }

    public MeshRenderer renderer
    {
        get { return _renderer; }
    }

    public bool visible
    {
        get
        {
            // Re-read from the renderer on each get, so changes to enabled made elsewhere are
            // reported.
            _visible = _renderer.enabled;
            return _visible;
        }
        set
        {
            _visible = value;
            if (_renderer)
                _renderer.enabled = _visible;
        }
    }
    public Vector2 dimensions
    {
        get { return new Vector2(_dimensions.width, _dimensions.height); }
    }


    public void UV(Point2D topLeftPixel)
    {
        MoveUV(topLeftPixel);
    }
    private void MoveUV(Point2D newCoords)
    {
        //  0---1
        //  \   |
        //  |   /
        //  2---3

        Vector2[] uv = new Vector2[4];

        uv[0] = CalcUV(new Point2D(newCoords.x, newCoords.y));
        uv[1] = CalcUV(new Point2D(newCoords.x + (int)_dimensions.width, newCoords.y));
        uv[2] = CalcUV(new Point2D(newCoords.x, newCoords.y + (int)_dimensions.height));
        uv[3] = CalcUV(new Point2D(newCoords.x + (int)_dimensions.width, newCoords.y + (int)_dimensions.height));

        _meshFilter.mesh.uv = uv;
    }

    private Vector2 CalcUV(Point2D xy)
    {

        Texture t = _renderer.sharedMaterial.GetTexture("_MainTex");
        Dimension2D Dimensions = new Dimension2D(t.width, t.height);
        // Y is flipped because pixels count down from the top while UVs count up: on a 256x256
        // texture, pixel (64, 32) gives (0.25, 0.875).
        return new Vector2(xy.x / Dimensions.width, (Dimensions.height - xy.y) / Dimensions.height);
    }
    private Vector2 DecodeUV(Vector2 xy)
    {
        Texture t = _renderer.sharedMaterial.GetTexture("_MainTex");
        Dimension2D Dimensions = new Dimension2D(t.width, t.height);
        return new Vector2(xy.x * Dimensions.width, xy.y * Dimensions.height);
    }
} // class Quad2D
