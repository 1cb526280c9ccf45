using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Anima tile map is the tile map that creates the animated tiles in the scene
/// </summary>
[AddComponentMenu("Quavifen/Anima/Tile/ Anima Tile Map")]
[ExecuteInEditMode]
public class AnimaTileMap : MonoBehaviour {
	[SerializeField] private bool twoSided;
	[SerializeField] private TileSize singleTileSize = new TileSize();
	[SerializeField] private TileMapResolution tileMapSize = new TileMapResolution();
	[SerializeField] private FilterMode filtermode = FilterMode.Bilinear;
	[SerializeField] private SpriteAnchor anchor = SpriteAnchor.MiddleCenter;
	[SerializeField] private Dictionary<Vector2, AnimaTile> tiles = new Dictionary<Vector2, AnimaTile>();
	
	/// <summary>
	/// This array is the persisted form of tiles, with each entry holding a grid key and its tile.
	/// </summary>
	[SerializeField, HideInInspector] private SaveTile[] saveTiles = new SaveTile[0];
	[SerializeField, HideInInspector] private int depthLayer;
	[SerializeField, HideInInspector] private string prevName = string.Empty;
 	[SerializeField, HideInInspector] private bool useZForDepth = true;
	
	/// Retrieves information for the tile size
	public TileSize SingleTileSize { 
		get { return singleTileSize; } 
		set { singleTileSize = value; }
	}
	
	/// Retrieves information for the tile map size
	public TileMapResolution TileMapSize { 
		get { return tileMapSize; }
		set  { tileMapSize = value; }
	}
	
	/// Retrieves the dictionary of tiles if you wish to edit them
	public Dictionary<Vector2, AnimaTile> Tiles { get { return tiles; } set {tiles = value; } }
	public int DepthLayer { get { return depthLayer; } set {depthLayer = value;} }
	public string PrevName { get { return prevName; } set {prevName = value;} }
	
	/// Retrieves the list of save tiles, this is for loading off of the scene
	public SaveTile[] SaveTiles { get{ return saveTiles; } set { saveTiles = value;} }
	
	/// Retrieves the filter mode to filter all animated tiles
	public FilterMode Filtermode { get { return filtermode; } set { filtermode = value; } }
	public bool TwoSided {get{return twoSided;} set { twoSided = value;} }
	public bool UseZForDepth { get { return useZForDepth;} set {useZForDepth = value;} }
	
	public void OnEnable () {
		// Unity does not serialize Dictionary, so the tiles are rebuilt from saveTiles each time
		// the map is enabled. A key that appears twice in saveTiles makes Add throw.
		tiles.Clear();
		
		foreach (SaveTile current in saveTiles) {
			tiles.Add(current.Key, current.Tile);
		}
		
		prevName = name;
	}
	public void OnDisable () {
		/// Destroy all materials attached to all children!
		foreach (Transform current in gameObject.GetComponentsInChildren<Transform>()) {
			if (current.renderer) {
				if (current.renderer.sharedMaterials.Length > 0) {
					foreach (Material mat in current.renderer.sharedMaterials) {
						DestroyImmediate(mat);
					}
				}
			}
		}
	}
	public void Update () {
		
	}
	
	/// <summary>
	/// Draws the Tile Map's Gizmos
	/// </summary>
	public void OnDrawGizmos () {
		// The outline of the whole map is tileMapSize cells, each SingleTileSize in size, starting
		// from the anchor-derived corner.
		Gizmos.DrawIcon(transform.position, "/Quavifen/TileMap.png");
		float upperLeftX;
		float upperLeftY;
		GetUpperLeftPosition(out upperLeftX, out upperLeftY);
		Vector3 upperLeft = transform.position + new Vector3(upperLeftX, upperLeftY, 0);
		
		// For example, with 2x2 tiles of size 1, the outline is 2 units wide and 2 units high.
		Vector3 upperRight = upperLeft + new Vector3(SingleTileSize.X*tileMapSize.X, 0, 0);
		Vector3 lowerRight = upperLeft + new Vector3(SingleTileSize.X*tileMapSize.X, SingleTileSize.Y*tileMapSize.Y, 0);
		Vector3 lowerLeft = upperLeft + new Vector3(0, SingleTileSize.Y*tileMapSize.Y, 0);
		
		Color gridColor = Color.gray;
		Debug.DrawLine(upperLeft, upperRight, gridColor);
		Debug.DrawLine(upperRight, lowerRight, gridColor);
		Debug.DrawLine(lowerRight, lowerLeft, gridColor);
		Debug.DrawLine(lowerLeft, upperLeft, gridColor);
	}
	
	/// <summary>
	/// Draws the gizmos if the object is selected.
	/// </summary>
	public void OnDrawGizmosSelected () {
		float upperLeftX;
		float upperLeftY;
		GetUpperLeftPosition(out upperLeftX, out upperLeftY);
		
		// The first pass outlines every cell that has a tile in yellow.
		for (int i = 0; i < TileMapSize.Y; i++) {
			for (int j = 0; j < TileMapSize.X; j++) {
				Vector3 upperLeft = transform.position + new Vector3(upperLeftX+SingleTileSize.X*(j), upperLeftY+SingleTileSize.Y*(i), 0);
				Vector3 upperRight = upperLeft + new Vector3(SingleTileSize.X, 0, 0);
				Vector3 lowerRight = upperLeft + new Vector3(SingleTileSize.X, SingleTileSize.Y, 0);
				Vector3 lowerLeft = upperLeft + new Vector3(0, SingleTileSize.Y, 0);
				
				// Cell corners are flattened to the transform's z, so the grid lies in the map's
				// plane.
				upperLeft.z = transform.position.z;
				upperRight.z = transform.position.z;
				lowerRight.z = transform.position.z;
				lowerLeft.z = transform.position.z;
				
				Color gridColor = Color.white;
				// Keys are (column, row) as Vector2, so a lookup must use the same whole-number
				// coordinates the tiles were stored with.
				if (Tiles.ContainsKey(new Vector2(j, i))) {
					gridColor = Color.yellow;
					Debug.DrawLine(upperLeft, upperRight, gridColor);
					Debug.DrawLine(upperRight, lowerRight, gridColor);
					Debug.DrawLine(lowerRight, lowerLeft, gridColor);
					Debug.DrawLine(lowerLeft, upperLeft, gridColor);
				}
			}
		}
		
		// The second pass redraws solid tiles in green over the yellow outlines.
		for (int i = 0; i < TileMapSize.Y; i++) {
			for (int j = 0; j < TileMapSize.X; j++) {
				Vector3 upperLeft = transform.position + new Vector3(upperLeftX+SingleTileSize.X*(j), upperLeftY+SingleTileSize.Y*(i), 0);
				Vector3 upperRight = upperLeft + new Vector3(SingleTileSize.X, 0, 0);
				Vector3 lowerRight = upperLeft + new Vector3(SingleTileSize.X, SingleTileSize.Y, 0);
				Vector3 lowerLeft = upperLeft + new Vector3(0, SingleTileSize.Y, 0);
				
				upperLeft.z = transform.position.z;
				upperRight.z = transform.position.z;
				lowerRight.z = transform.position.z;
				lowerLeft.z = transform.position.z;
				
				Color gridColor = Color.white;
				if (Tiles.ContainsKey(new Vector2(j, i))) {
					if (Tiles[new Vector2(j, i)].IsSolid) {
						gridColor = Color.green;
						Debug.DrawLine(upperLeft, upperRight, gridColor);
						Debug.DrawLine(upperRight, lowerRight, gridColor);
						Debug.DrawLine(lowerRight, lowerLeft, gridColor);
						Debug.DrawLine(lowerLeft, upperLeft, gridColor);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Retrieves the upper left position of the tile map grid
	/// </summary>
	public void GetUpperLeftPosition (out float upperLeftX, out float upperLeftY) { 
		upperLeftX = 0;
		upperLeftY = 0;
		if (anchor == SpriteAnchor.LowerLeft) {
			upperLeftX = 0;
			upperLeftY = 0;
		} else if (anchor == SpriteAnchor.LowerCenter) {
			// Each offset is the full map extent, or half of it, in the negative direction. For
			// example, MiddleCenter with a 4x2 map of unit tiles gives (-2,-1).
			upperLeftX = -((TileMapSize.X*SingleTileSize.X)/2);
			upperLeftY = 0;
		} else if (anchor == SpriteAnchor.LowerRight) {
			upperLeftX = -(TileMapSize.X*SingleTileSize.X);
			upperLeftY = 0;
		} else if (anchor == SpriteAnchor.MiddleLeft) {
			upperLeftX = 0;
			upperLeftY = -((TileMapSize.Y*SingleTileSize.Y)/2);
		} else if (anchor == SpriteAnchor.MiddleCenter) {
			upperLeftX = -((TileMapSize.X*SingleTileSize.X)/2);
			upperLeftY = -((TileMapSize.Y*SingleTileSize.Y)/2);
		} else if (anchor == SpriteAnchor.MiddleRight) {
			upperLeftX = -(TileMapSize.X*SingleTileSize.X);
			upperLeftY = -((TileMapSize.Y*SingleTileSize.Y)/2);
		} else if (anchor == SpriteAnchor.UpperLeft) {
			upperLeftX = 0;
			upperLeftY = -(TileMapSize.Y*SingleTileSize.Y);
		} else if (anchor == SpriteAnchor.UpperCenter) {
			upperLeftX = -((TileMapSize.X*SingleTileSize.X)/2);
			upperLeftY = -(TileMapSize.Y*SingleTileSize.Y);
		} else if (anchor == SpriteAnchor.UpperRight) {
			upperLeftX = -(TileMapSize.X*SingleTileSize.X);
			upperLeftY = -(TileMapSize.Y*SingleTileSize.Y);
		}
	}
}


/// <summary>
/// Size of the tile map resolution (1 = 1 unit)
/// </summary>
[Serializable]
public class TileMapResolution {
	[SerializeField] private int x = 2;
	[SerializeField] private int y = 2;
	
	/// <summary>
	/// Tile map resolution in x direction
	/// </summary>
	public int X { get { return x; } set {x = value; } }
	
	/// <summary>
	/// Tile map resolution in y direction
	/// </summary>
	public int Y { get { return y; } set {y = value; } }
	
}

/// <summary>
/// Size of the tile map tiles
/// </summary>
[Serializable]
public class TileSize {
	[SerializeField] private float x = 1;
	[SerializeField] private float y = 1;
	
	/// <summary>
	/// Size of the tile map tiles in x direction
	/// </summary>
	public float X { get { return x; } set { x = value; } }
	
	/// <summary>
	/// Size of the tile map tiles in y direction
	/// </summary>
	public float Y { get { return y; } set { y = value; } }
}

/// <summary>
/// Anima tile is an indivudal tile object that contains all data on animation
/// </summary>
[Serializable]
public class AnimaTile {
	[SerializeField] private SpritePlayMode playMode;
	[SerializeField] private Texture2D[] textures = new Texture2D[1];
	[SerializeField] private int loop = -1;
	[SerializeField] private bool textureFoldoutOpen = false;
	[SerializeField] private int texturesSize = 1;
	[SerializeField] private int framerate = 24;
	[SerializeField] private bool isSolid = false;
	public AnimaTile () {
		textures[0] = null;
	}
	
	/// <summary>
	/// retrieves all textures for the anima tile
	/// </summary>
	public Texture2D[] Textures { get { return textures; } set { textures = value; } }
	
	/// <summary>
	/// Retrieves the play mode of the tile
	/// </summary>
	public SpritePlayMode PlayMode { get { return playMode; } set { playMode = value; } }
	
	/// <summary>
	/// Retrieves the amount of times it should loop
	/// </summary>
	public int Loop { get { return loop; } set { loop = value; } }
	
	/// <summary>
	/// Retrieves the size of the textures
	/// </summary>
	public int TexturesSize { get { return texturesSize; } set { texturesSize = value; } }
	public int Framerate { get { return framerate; } set { framerate = value; }}

	/// <summary>
	/// Whether the foldout for the texture array is open or not (editor only)
	/// </summary>
	public bool TextureFoldoutOpen { get { return textureFoldoutOpen; } set { textureFoldoutOpen = value; } }
	
	/// <summary>
	/// Whether the tile will be used for collision or not
	/// </summary>
	public bool IsSolid { get { return isSolid; } set { isSolid = value; } }
}


/// <summary>
/// Save tile - this is to save an animated tile with it's key on the TileMap
/// </summary>
[Serializable]
public class SaveTile {
	[SerializeField] private AnimaTile tile;
	[SerializeField] private Vector2 key = new Vector2();
	
	/// <summary>
	/// Retrieves the key in the dictionary for the tile map (Vector2)
	/// </summary>
	public Vector2 Key { get { return key; } set { key = value; } }
	
	/// <summary>
	/// Retrieves the tile in the dictionary for the tile map
	/// </summary>
	public AnimaTile Tile { get { return tile; } set { tile = value; } }
}
