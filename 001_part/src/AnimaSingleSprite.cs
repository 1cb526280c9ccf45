/*
 * Builds a flat, subdivided rectangle mesh for a sprite and puts a texture on its material. The
 * mesh lies on one of three axis planes and is placed by one of nine anchor points. RebuildMesh
 * creates or reuses the filter's mesh and fills a grid of vertices and UVs. When two-sided it adds
 * a copy with reversed winding, then recalculates bounds and normals and generates tangents.
 * Setters for size, resolution, plane, sidedness and anchor call it at once. AssignStaticTexture
 * swaps in a transparent material when needed, and the lifecycle methods rebuild a missing mesh
 * and set the render queue from the depth layer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Handles all functioning of an animated sprite
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[AddComponentMenu("Quavifen/Anima/Sprite/Anima Single Sprite")]
[ExecuteInEditMode]
public class AnimaSingleSprite : MonoBehaviour {
	/// <summary>
	/// Chooses which pair of local axes the rectangle spans; RebuildMesh sets the remaining
	/// coordinate to 0.
	/// </summary>
	[SerializeField] private SpritePlane spritePlane;
	[SerializeField] private bool twoSided;
	[SerializeField] private Vector2 spriteSize = new Vector2(1,1);
	/// <summary>
	/// Number of grid cells across (X) and up (Y). Each side gets (X+1)*(Y+1) vertices and 2*X*Y
	/// triangles, so the 1x1 default is one quad of 4 vertices.
	/// </summary>
	[SerializeField] private SpriteResolution spriteResolution = new SpriteResolution();
	[SerializeField] private Texture2D staticTexture;
	/// <summary>
	/// AssignStaticTexture writes this onto the static texture asset itself, so it affects every
	/// user of that texture.
	/// </summary>
	[SerializeField] private FilterMode spriteFilterMode = FilterMode.Bilinear;
	[SerializeField] private SpriteAnchor spriteAnchor = SpriteAnchor.MiddleCenter;
	[SerializeField] private bool isSolid;
	[SerializeField] private bool resizeCollider;
	
 	[SerializeField][HideInInspector] private bool useZForDepth = true;
	[SerializeField][HideInInspector] private int depthLayer;
	
	/// <summary>
	/// Refreshed from the object's name on each enable.
	/// </summary>
	private string prevName = string.Empty;
	/// <summary>
	/// The mesh this component created and gave to the MeshFilter. RebuildMesh compares the two to
	/// decide whether to reuse it.
	/// </summary>
	private Mesh modelMesh;
	
	/// <summary>
	/// Geometry setters rebuild the mesh immediately. The filter-mode setter reapplies the texture
	/// instead, and the remaining setters only store the value.
	/// </summary>
	public Vector2 Size { get {return spriteSize;} set {spriteSize = value; RebuildMesh();} }
	public SpriteResolution SpriteResolution { get {return spriteResolution;} set {spriteResolution = value; RebuildMesh();} }
	public SpritePlane SpritePlane { get {return spritePlane;} set {spritePlane = value; RebuildMesh();} }
	public bool TwoSided { get {return twoSided;} set {twoSided = value; RebuildMesh();} }
	public SpriteAnchor Anchor { get { return spriteAnchor; } set { spriteAnchor = value; RebuildMesh(); } }
	public FilterMode SpriteFilterMode { get {return spriteFilterMode;} set {spriteFilterMode = value; AssignStaticTexture(); } }
	public Texture2D StaticTexture { get { return staticTexture; } set { staticTexture = value; } }
	public int DepthLayer { get {return depthLayer;} set { depthLayer = value; } }
	public bool UseZForDepth { get {return useZForDepth;} set { useZForDepth = value; } }
	public string PrevName { get{return prevName; } set { prevName = value; } }
	public bool IsSolid { get { return isSolid; } set {isSolid = value;}}
	public bool ResizeCollider { get {return resizeCollider;} set {resizeCollider = value;}}
	
	/// <summary>
	/// Monobehaviors Awake
	/// </summary>
	public void Awake() {
		// modelMesh is not serialized, so it is null after loading, and play mode builds the mesh
		// here once.
		if (Application.isPlaying && modelMesh == null) {
			RebuildMesh();
		}
		AssignStaticTexture();
		
		if (renderer.sharedMaterial != null) {
			// 3000 is Unity's transparent render queue. Adding depthLayer makes higher layers draw
			// later; for example, layer 5 gives queue 3005.
			renderer.sharedMaterial.renderQueue = 3000 + depthLayer;
		}
	}
	
	/// <summary>
	/// Monobehaviors Start
	/// </summary>
	public void Start () {
	}
	/// <summary>
	/// Monobehaviors Update
	/// </summary>
	public void Update () {
		
	}
	
	public void LateUpdate () {
		// Outside play mode, this runs every frame to rebuild the mesh whenever the reference is
		// null. It also keeps the queue in step with a DepthLayer changed in the inspector.
		if (Application.isEditor && !Application.isPlaying) {
			if (modelMesh == null) {
				RebuildMesh();
			}
			if (renderer.sharedMaterial != null) {
				renderer.sharedMaterial.renderQueue = 3000 + DepthLayer;
			}
		}
	}
	
	/// <summary>
	/// Monobehaviors On Enable
	/// </summary>
	public void OnEnable () {
		// In play mode, Awake applies the texture instead.
		if (Application.isEditor && !Application.isPlaying) {
			AssignStaticTexture();
		}
		prevName = name;
	}
	public void OnDisable () {
		if (Application.isEditor && !Application.isPlaying) {
			if (renderer.sharedMaterial != null) {
				renderer.sharedMaterial.renderQueue = 3000 + depthLayer;
			}
		}
	}

	/// <summary>
	/// Rebuilds the mesh.
	/// </summary>
	public void RebuildMesh() {
		// The mesh this sprite built is reused and cleared rather than replaced. A filter with no
		// mesh, or with one this sprite did not build (a duplicate's, still the original's), gets a new one.
		if (modelMesh != GetComponent<MeshFilter>().sharedMesh) {
			modelMesh = null;
		}
		if (modelMesh == null) { 
			modelMesh = new Mesh();
			modelMesh.name = "SpriteMesh";
			GetComponent<MeshFilter>().sharedMesh = modelMesh;
		}
		
		// Empties the reused mesh so that arrays of a new size can be assigned without indices
		// pointing past the old vertex count.
		modelMesh.Clear();
		
		Vector3[] vertices = new Vector3[(spriteResolution.X+1)*(spriteResolution.Y+1)];
		Vector2[] uv = new Vector2[(spriteResolution.X+1)*(spriteResolution.Y+1)];
		int[] triangles = new int[6*spriteResolution.X*spriteResolution.Y];
		// The back arrays are always allocated, but they are filled and used only when twoSided is
		// set.
		Vector3[] verticesBack = new Vector3[(spriteResolution.X+1)*(spriteResolution.Y+1)];
		Vector2[] uvBack = new Vector2[(spriteResolution.X+1)*(spriteResolution.Y+1)];
		int[] trianglesBack = new int[6*spriteResolution.X*spriteResolution.Y];
		
		float x = 0; 
		float y = 0;
		// x and y become the grid's lower-left corner, chosen so the anchor point lands on the
		// origin. For example, MiddleCenter with size (2,1) gives x=-1 and y=-0.5, so the sprite
		// spans -1..1 by -0.5..0.5.
		if (spriteAnchor == SpriteAnchor.LowerLeft) {
			x = 0;
			y = 0;
		} else if (spriteAnchor == SpriteAnchor.LowerCenter) {
			x = -(spriteSize.x/2);
			y = 0;
		} else if (spriteAnchor == SpriteAnchor.LowerRight) {
			x = -spriteSize.x;
			y = 0;
		} else if (spriteAnchor == SpriteAnchor.MiddleLeft) {
			x = 0;
			y = -(spriteSize.y/2);
		} else if (spriteAnchor == SpriteAnchor.MiddleCenter) {
			x = -(spriteSize.x/2);
			y = -(spriteSize.y/2);
		} else if (spriteAnchor == SpriteAnchor.MiddleRight) {
			x = -spriteSize.x;
			y = -(spriteSize.y/2);
		} else if (spriteAnchor == SpriteAnchor.UpperLeft) {
			x = 0;
			y = -spriteSize.y;
		} else if (spriteAnchor == SpriteAnchor.UpperCenter) {
			x = -(spriteSize.x/2);
			y = -spriteSize.y;
		} else if (spriteAnchor == SpriteAnchor.UpperRight) {
			x = -spriteSize.x;
			y = -spriteSize.y;
		}
		
		int index = 0;
		
		/// Going Up
		for (int i = 0; i <= spriteResolution.Y; i++) {
			for (int j = 0; j <= spriteResolution.X; j++) {
				// Each step is the size divided by the cell count. With X=2 and width 2, columns
				// sit at x, x+1 and x+2.
				float vx = x+j*(spriteSize.x/(float)SpriteResolution.X);
				float vy = y+i*(spriteSize.y/(float)SpriteResolution.Y);
				
				if (spritePlane == SpritePlane.ZX) {
					vertices[index] = new Vector3(vx, 0, vy);
					if (twoSided) {
						// The back vertex has the same position as the front one, since -0 equals
						// 0. Only the reversed triangle order makes it face the other way.
						verticesBack[index] = new Vector3(vx, -0, vy);
					}
				} else if (spritePlane == SpritePlane.XY) {
					vertices[index] = new Vector3(vx, vy, 0);
					if (twoSided) {
						verticesBack[index] = new Vector3(vx, vy, -0);
					}
				} else if (spritePlane == SpritePlane.YZ) {
					// YZ puts the grid's width on z and its height on y.
					vertices[index] = new Vector3(0, vy, vx);
					if (twoSided) {
						verticesBack[index] = new Vector3(-0, vy, vx);
					}
				}
				// UVs run from 0 to 1 across the whole grid, so the texture is stretched once over
				// the sprite. With X=2, u takes the values 0, 0.5 and 1.
				uv[index] = new Vector2(j*(1.0f/(float)SpriteResolution.X), i*(1.0f/(float)SpriteResolution.Y));
				if (twoSided) {
					uvBack[index] = uv[index];
				}
				index ++;
			}
		}
		
		int triangleIndex = 0;
		index = 0;
		
		/// Creates the grid in stacking boxes from bottom up in an index system
		for (int i = 0; i < spriteResolution.Y; i++) {
			for (int j = 0; j < spriteResolution.X; j++) {
				// Each cell splits into two triangles: lower-left, upper-left, lower-right, then
				// upper-left, upper-right, lower-right. With X=2 the first cell uses vertices
				// 0,3,1 and 3,4,1.
				int ind = index;
				triangles[triangleIndex] = ind;
				triangles[triangleIndex+1] = ind + spriteResolution.X+1;
				triangles[triangleIndex+2] = ind + 1;
				triangles[triangleIndex+3] = ind + spriteResolution.X+1;
				triangles[triangleIndex+4] = ind + spriteResolution.X+2;
				triangles[triangleIndex+5] = ind + 1;
				
				if (twoSided) {
					// These use the same corners, offset into the second half of the vertices and
					// listed in reverse order. With X=2 (6 vertices per side), the first cell
					// gives 6,7,9 and 9,7,10.
					trianglesBack[triangleIndex] = ind + vertices.Length;
					trianglesBack[triangleIndex+1] = ind + vertices.Length+1;
					trianglesBack[triangleIndex+2] = ind + vertices.Length+spriteResolution.X+1;
					trianglesBack[triangleIndex+3] = ind + vertices.Length+spriteResolution.X+1;
					trianglesBack[triangleIndex+4] = ind + vertices.Length+1;
					trianglesBack[triangleIndex+5] = ind + vertices.Length+spriteResolution.X+2;
				}
				
				triangleIndex += 6;
				index++;
			}
			// Skips the last vertex of each row, which starts no cell. With X=2, row 0 uses cells
			// starting at 0 and 1, then ind jumps to 3.
			index ++;
		}
		
		if (twoSided) {
			// Back vertices follow the front ones, matching the vertices.Length offset used in
			// trianglesBack.
			Vector3[] finalVertices = new Vector3[vertices.Length + verticesBack.Length];
			int[] finalTriangles = new int[triangles.Length+trianglesBack.Length];
			vertices.CopyTo(finalVertices, 0);
			verticesBack.CopyTo(finalVertices, vertices.Length);
			triangles.CopyTo(finalTriangles, 0);
			trianglesBack.CopyTo(finalTriangles, triangles.Length);
			
			modelMesh.vertices = finalVertices;
			modelMesh.triangles = finalTriangles;
		} else {
			modelMesh.vertices = vertices;
			modelMesh.triangles = triangles;
		}
		
		// Normals and bounds must be recalculated after the vertices and triangles are set. UVs
		// are set before Optimize, which may reorder them with the vertices, and GenerateTangents,
		// which reads them.
		if (twoSided) {
			Vector2[] finalUV = new Vector2[uv.Length + uvBack.Length];
			uv.CopyTo(finalUV, 0);
			uvBack.CopyTo(finalUV, uv.Length);
			modelMesh.uv = finalUV;
		} else {
			modelMesh.uv = uv;
		}
		modelMesh.Optimize();
		modelMesh.RecalculateBounds();
		modelMesh.RecalculateNormals();
		
		// Must come after RecalculateNormals, because the tangents are orthogonalised against the
		// normals.
		GenerateTangents(modelMesh);
	}
	
	/// <summary>
	/// Assigns the static texture.
	/// </summary>
	public void AssignStaticTexture() {
		if (staticTexture != null) {
			// A new Transparent/Diffuse material replaces the current one only if there is none or
			// it uses the Diffuse shader. Any other material is kept and only receives the
			// texture.
			if (renderer.sharedMaterial == null || renderer.sharedMaterial.shader == Shader.Find("Diffuse")) {
				renderer.sharedMaterial = new Material(Shader.Find("Transparent/Diffuse"));
				renderer.sharedMaterial.name = gameObject.name + " Sprite Material";
				renderer.sharedMaterial.renderQueue = 3000 + depthLayer;
			}
			staticTexture.filterMode = SpriteFilterMode;
			renderer.sharedMaterial.mainTexture = staticTexture;
		}
	}

	
	/// <summary>
	/// Generates the tangents to mesh.
	/// </summary>
	/// <param name='mesh'>
	/// Mesh.
	/// </param>
	private void GenerateTangents(Mesh mesh) {
		// Computes a tangent for each vertex from how its triangles' UVs change along their edges.
		int triangleCount = mesh.triangles.Length / 3;
		int vertexCount = mesh.vertices.Length;
		
		Vector3[] tan1 = new Vector3[vertexCount];
		Vector3[] tan2 = new Vector3[vertexCount];
		Vector4[] tangents = new Vector4[vertexCount];
		
		for (long a = 0; a < triangleCount * 3; a += 3) {
			long i1 = mesh.triangles[a + 0];
			long i2 = mesh.triangles[a + 1];
			long i3 = mesh.triangles[a + 2];
			
			Vector3 v1 = mesh.vertices[i1];
			Vector3 v2 = mesh.vertices[i2];
			Vector3 v3 = mesh.vertices[i3];
			
			Vector2 w1 = mesh.uv[i1];
			Vector2 w2 = mesh.uv[i2];
			Vector2 w3 = mesh.uv[i3];
			
			float x1 = v2.x - v1.x;
			float x2 = v3.x - v1.x;
			float y1 = v2.y - v1.y;
			float y2 = v3.y - v1.y;
			float z1 = v2.z - v1.z;
			float z2 = v3.z - v1.z;
			
			float s1 = w2.x - w1.x;
			float s2 = w3.x - w1.x;
			float t1 = w2.y - w1.y;
			float t2 = w3.y - w1.y;
			
			// r is the inverse of the UV-space cross term s1*t2-s2*t1. sdir and tdir are the
			// model-space directions in which u and v increase.
			float r = 1.0f / (s1 * t2 - s2 * t1);
			Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r, (t2 * z1 - t1 * z2) * r);
			Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * r, (s1 * y2 - s2 * y1) * r, (s1 * z2 - s2 * z1) * r);
			
			// Directions are summed at each corner, so a vertex shared by several triangles gets
			// their combined direction.
			tan1[i1] += sdir;
			tan1[i2] += sdir;
			tan1[i3] += sdir;
			
			tan2[i1] += tdir;
			tan2[i2] += tdir;
			tan2[i3] += tdir;
		}
		
		for (long a = 0; a < vertexCount; ++a) {
			Vector3 n = mesh.normals[a];
			Vector3 t = tan1[a];
			
			// Removes the component of the summed tangent that lies along the normal, then
			// normalises it.
			Vector3 tmp = (t - n * Vector3.Dot(n, t)).normalized;
			tangents[a] = new Vector4(tmp.x, tmp.y, tmp.z);
			// w records handedness: it is -1 when normal × tangent points against the summed v
			// direction, and 1 otherwise.
			tangents[a].w = (Vector3.Dot(Vector3.Cross(n, t), tan2[a]) < 0.0f) ? -1.0f : 1.0f;
		}
		
		mesh.tangents = tangents;
	}
}

/// <summary>
/// Sprite Clip creates a sprite aniamtion clip
/// </summary>
[System.Serializable]
public class SpriteAnimationClip {
	/// <summary>
	/// Holds one clip's settings as serialized fields with plain accessors; no logic runs in this
	/// class.
	/// </summary>
	[SerializeField] private SpritePlayMode clipPlayMode;
	[SerializeField] private string animationClipName = "Clip";
	[SerializeField, HideInInspector] private Texture2D textureAtlas;
	[SerializeField] private int framerate = 24;
	[SerializeField] private int loop = -1;
	[SerializeField] private Texture2D[] textures = new Texture2D[0];
	[SerializeField, HideInInspector] private Rect[] animationUVRects = new Rect[0];
	/// <summary>
	/// Not serialized, so it resets to 1 whenever the clip is loaded.
	/// </summary>
	private float timeBetweenAnimations = 1;
	
	/// <summary>
	/// Only allow to get and set the text on this object
	/// </summary>
	public string AnimationClipName {
		get { return animationClipName; }
		set { animationClipName = value; }
	}
	public int Framerate {
		get { return framerate; }
		set { framerate = value; }
	}
	public Texture2D[] Textures {
		get { return textures; }
		set { textures = value; }
	}
	public Texture2D TextureAtlas {
		get { return textureAtlas; }
		set { textureAtlas = value; }
	}
	public Rect[] AnimationUVRects {
		get { return animationUVRects; }
		set { animationUVRects = value; }
	}
	public float TimeBetweenAnimations {
		get { return timeBetweenAnimations; }
		set { timeBetweenAnimations = value; }
	}
	public int Loop {
		get { return loop; }
		set { loop = value; }
	}
	public SpritePlayMode ClipPlayMode {
		get { return clipPlayMode; }
		set { clipPlayMode = value; }
	}
}

/// <summary>
/// The sprite resolution information
/// </summary>
[Serializable]
public class SpriteResolution {
	/// <summary>
	/// The defaults of 1 give a single quad. An X or Y of zero leaves the triangle arrays empty.
	/// </summary>
	[SerializeField] private int x = 1;
	[SerializeField] private int y = 1;
	
	/// <summary>
	/// Sprite resolution x length
	/// </summary>
	public int X { get { return x; } set {x = value; } }
	/// <summary>
	/// Sprite resolution y length
	/// </summary>
	public int Y { get { return y; } set { y = value; } }
}

public enum SpriteState { Stopped, Playing, Paused }
public enum SpritePlayMode { Forward, Backwards, PingPong }
/// <summary>
/// Each value names the plane the sprite lies in. For ZX the width runs on x and the height on z.
/// </summary>
public enum SpritePlane { ZX, XY, YZ }
/// <summary>
/// Names which point of the rectangle is placed at the local origin.
/// </summary>
public enum SpriteAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
