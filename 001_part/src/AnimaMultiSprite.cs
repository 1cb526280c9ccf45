using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
[AddComponentMenu("Quavifen/Anima/Sprite/Anima Multi Sprite")]
public class AnimaMultiSprite : MonoBehaviour
{
    #region Serialized fields
    /// <summary>
    /// The size of the sprite, in world units.
    /// </summary>
    [SerializeField]
    private Vector2 size = new Vector2(1.0f, 1.0f);

    /// <summary>
    /// The resolution of the sprite.
    /// </summary>		
    [SerializeField]
    private SpriteResolution resolution = new SpriteResolution();

    /// <summary>
    /// The plane in 3D which this sprite is rendered on to (ZX, YZ, XY supported).
    /// </summary>
    [SerializeField]
    private SpritePlane plane = SpritePlane.ZX;

    /// <summary>
    /// Specifies whether to render this sprite on both faces.
    /// </summary>
    [SerializeField]
    private bool twoSided = false;

    /// <summary>
    /// Specifies whether objects will collide with this sprite.
    /// </summary>
    [SerializeField]
    private bool isSolid = false;

    /// <summary>
    /// Defines whether to resize the collider along with the sprite.
    /// </summary>
    [SerializeField]
    private bool resizeCollider = false;

    /// <summary>
    /// The filter mode to use when rendering the texture. To make pixel art
    /// not look blurry, use FilterMode.Point.
    /// </summary>
    [SerializeField]
    private FilterMode filterMode = FilterMode.Bilinear;

    /// <summary>
    /// Where the sprite's upper left corner begins.
    /// </summary>
    [SerializeField]
    private SpriteAnchor anchor = SpriteAnchor.MiddleCenter;

    /// <summary>
    /// All animation clips on this sprite.
    /// </summary>
    [SerializeField]
    private SpriteAnimationClip[] spriteAnimationClips = new SpriteAnimationClip[0];

    /// <summary>
    /// Indicates if the animation will be clammped at the last frame when played once.
    /// </summary>
    [SerializeField]
    private bool clampAnimationAtEnd = true;

    /// <summary>
    /// Indicates if the system should resize the sprite to match the animation current frame.
    /// </summary>
    [SerializeField]
    private bool autoResize = false;

    /// <summary>
    /// Indicates if the system should play the animation automatically on Play. Only for editor
    /// </summary>
    [SerializeField]
    private bool playOnStart = false;

    /// <summary>
    /// The current playing animation clip of sprite.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private int currentAnimation = 0;

    /// <summary>
    /// Layer of sprite that will affect at draw order.    
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private int depthLayer = 0;

    /// <summary>
    /// Indicates if the z position of the sprite will effect its draw sorting.    
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private bool useZForDepth = true;
    #endregion

    #region Members
    /// <summary>
    /// The reference to the mesh which makes up this sprite.
    /// </summary>
    private Mesh modelMesh = null;

    /// <summary>
    /// The current state of animation.    
    /// </summary>
    private SpriteState animationState = SpriteState.Stopped;

    /// <summary>
    /// Collects time slices in every frame in case of animationing the sprite. 
    /// </summary>
    private float currentAnimationTime = 0;

    /// <summary>
    /// The currently active animation's frame index.    
    /// </summary>
    private int currentAnimationFrame = 0;

    /// <summary>
    /// In case of ping pong mode this number specifyies playback direction. 
    /// </summary>
    private int currentAnimationDirection = 1;

    /// <summary>
    /// How much loop will be done on current animation. AnimationClipPlayMode.Loop can specify infinity loop.
    /// </summary>
    private int currentLoopCount = -1;

    /// <summary>
    /// Original size of sprite got from inspector on Awake call.
    /// </summary>
    private Vector2 originalSpriteSize = new Vector2(1.0f, 1.0f);

    /// <summary>
    /// The ratio of first itemof each animation that is used as a base for resizing.
    /// </summary>
    private float widthRatioComparator = 1.0f;

    /// <summary>
    /// The height ratio of first itemof each animation that is used as a base for resizing.
    /// </summary>
    private float heightRatioComparator = 1.0f;

    /// <summary>
    /// Used to detect if a sprite name is changed in editor or nor.
    /// </summary>
    private string prevName = string.Empty;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the sprite draw layer.
    /// </summary>
    public int DepthLayer
    {
        get
        {
            return this.depthLayer;
        }

        set
        {
            this.depthLayer = value;
        }
    }

    /// <summary>
    /// Gets or sets the size of the sprite, in world units.
    /// </summary>
    public Vector2 Size
    {
        get
        {
            return size;
        }
        set
        {
            size = value;
            RebuildMesh();
        }
    }

    /// <summary>
    /// Gets or sets the resolution of the sprite.
    /// </summary>
    public SpriteResolution Resolution
    {
        get
        {
            return resolution;
        }
        set
        {
            resolution = value;
            RebuildMesh();
        }
    }

    /// <summary>
    /// Gets or sets the plane in 3D which this sprite is rendered on to (XZ, YZ, XY supported).
    /// </summary>		
    public SpritePlane Plane
    {
        get
        {
            return plane;
        }
        set
        {
            plane = value;
            RebuildMesh();
        }
    }

    /// <summary>
    /// Specifies whether to render this sprite on both faces.
    /// </summary>
    public bool TwoSided
    {
        get
        {
            return twoSided;
        }
        set
        {
            twoSided = value;
            RebuildMesh();
        }
    }

    /// <summary>
    /// Specifies whether objects will collide with this sprite.
    /// <remarks>Engine BoxCollider is not supported to be used in 2D games.</remarks>
    /// </summary>
    public bool IsSolid
    {
        get
        {
            return isSolid;
        }
        set
        {
            isSolid = value;
        }
    }

    /// <summary>
    /// Gets or sets the switch for resizing the collider when changing sprite size. Not used for now.
    /// </summary>
    public bool ResizeCollider
    {
        get
        {
            return resizeCollider;
        }
        set
        {
            resizeCollider = value;
        }
    }

    /// <summary>
    /// Gets or sets where the sprite's upper left corner begins.
    /// </summary>
    public SpriteAnchor Anchor
    {
        get
        {
            return anchor;
        }
        set
        {
            anchor = value;
            RebuildMesh();
        }
    }

    /// <summary>
    /// Gets the current playing animation clip index.
    /// </summary>
    public int CurrentAnimationIndex
    {
        get
        {
            return this.currentAnimation;
        }
    }

    /// <summary>
    /// Gets the current playing animation clip name.
    /// </summary>
    public string CurrentAnimationName
    {
        get
        {
            // Throws when there are no clips.
            return this.spriteAnimationClips[this.currentAnimation].AnimationClipName;
        }
    }

    /// <summary>
    /// Gets the current state of animation.
    /// </summary>
    public SpriteState AnimationState
    {
        get
        {
            return this.animationState;
        }
    }

    /// <summary>
    /// Gets or sets the current frame index of currently playing animation.
    /// </summary>
    public int CurrentAnimationFrame
    {
        get
        {
            return this.currentAnimationFrame;
        }

        set
        {
            this.currentAnimationFrame = value;
        }
    }

    /// <summary>
    /// Gets the remeaning loop count of playing animation.
    /// </summary>
    public int CurrentLoopCount
    {
        get
        {
            return this.currentLoopCount;
        }
    }

    /// <summary>
    /// Gets or sets the weather the sprite should be rezied automatically to animation frame rect.
    /// </summary>
    public bool AutoResize
    {
        get
        {
            return this.autoResize;
        }

        set
        {
            this.autoResize = value;
        }
    }

    /// <summary>
    /// Gets or sets the filter mode to use when rendering the texture.
    /// </summary>
    public FilterMode FilterMode
    {
        get
        {
            return this.filterMode;
        }

        set
        {
            this.filterMode = value;
            this.RegenerateTextureAtlases();
        }
    }

    /// <summary>
    /// Gets or sets all the animation clips attached to this sprite.
    /// </summary>
    public SpriteAnimationClip[] SpriteAnimationClips
    {
        get
        {
            return this.spriteAnimationClips;
        }

        set
        {
            this.spriteAnimationClips = value;
        }
    }

    /// <summary>
    /// Gets or sets the switch for playing animation at Start().
    /// </summary>
    public bool PlayOnStart
    {
        get
        {
            return this.playOnStart;
        }

        set
        {
            this.playOnStart = value;
        }
    }

    /// <summary>
    /// Gets or sets the name of sprite in previous frame. Used for editor functionalities.
    /// </summary>
    public string PrevName
    {
        get
        {
            return this.prevName;
        }

        set
        {
            this.prevName = value;
        }
    }

    /// <summary>
    /// Gets or sets the weather the sprite depth will be effected by z position.
    /// </summary>
    public bool UseZForDepth
    {
        get
        {
            return this.useZForDepth;
        }

        set
        {
            this.useZForDepth = value;
        }
    }

    /// <summary>
    /// Gets or sets the switch that defines animated frame will continue or will be clamped after current play mode.
    /// Animatio loop will reset no mather what is this value.
    /// </summary>
    public bool ClampAnimationAtEnd
    {
        get
        {
            return this.clampAnimationAtEnd;
        }

        set
        {
            this.clampAnimationAtEnd = value;
        }
    }
    #endregion

    #region Unity callbacks
    /// <summary>
    /// Called when the sprite is created in unity play mode.
    /// </summary>
    public void Awake()
    {
        // The mesh build and the size capture only run in play mode; originalSpriteSize is the
        // base that auto-resize scales from.
        if (Application.isPlaying)
        {
            // Check to see if the mesh has already been set.
            if (this.modelMesh == null)
            {
                this.RebuildMesh();
            }

            // Saving the original size just after create the sprite in game play
            originalSpriteSize.x = size.x;
            originalSpriteSize.y = size.y;
        }

        this.RegenerateTextureAtlases();

        // Set initial depth for shader
        if (this.renderer.sharedMaterial != null)
        {
            // Render queue 3000 is the start of Unity's transparent queue; depthLayer adds an
            // offset on top of it.
            this.renderer.sharedMaterial.renderQueue = 3000 + this.depthLayer;
        }

        if (this.playOnStart)
        {
            // PlayOnStart runs from Awake, so a clip plays as soon as the component is created,
            // including under ExecuteInEditMode.
            this.PlayAnimation(this.currentAnimation);
        }
    }

    /// <summary>
    /// Called when the sprite is created in unity editor mode.
    /// </summary>
    public void Start()
    {
    }

    /// <summary>
    /// Called when time is passing not regading game is playing or not.
    /// </summary>
    public void Update()
    {
    }

    /// <summary>
    /// Called when time is passing in unity editor mode.
    /// </summary>
    public void LateUpdate()
    {
        // In edit mode this only restores a missing mesh; animation advances only in play mode.
        if (Application.isEditor && !Application.isPlaying)
        {
            // If mesh is null just re draw it
            if (this.modelMesh == null)
            {
                this.RebuildMesh();
            }
        }

        // Game play mode. Just animate the sprite.
        if (Application.isPlaying && this.AnimationState == SpriteState.Playing)
        {
            this.StepAnimationFrame(Time.deltaTime);
        }
    }

    /// <summary>
    /// Called when sprite is shown in unity editor mode.
    /// </summary>
    public void OnEnable()
    {
        if (Application.isEditor && !Application.isPlaying)
        {
            // Regenerate atlases if some values are changed in playing to make it rightfully correct when showing on editor mode.
            this.RegenerateTextureAtlases();
        }

        // Records the object name so later renames can be detected against it.
        this.prevName = base.name;
    }

    /// <summary>
    /// Called when sprite is hidden in unity editor mode.
    /// </summary>
    public void OnDisable()
    {
        if (Application.isEditor && !Application.isPlaying)
        {
            // Atlases are destroyed when the component is disabled in the editor and rebuilt again
            // by OnEnable.
            foreach (SpriteAnimationClip clip in this.SpriteAnimationClips)
            {
                DestroyImmediate(clip.TextureAtlas);
                clip.TextureAtlas = null;
            }
        }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Checks to see if an animation is playing at the moment.
    /// </summary>
    /// <param name="index">Animation clip index to check.</param>
    /// <returns>Returns true if the animation is playing, false if not.</returns>
    public bool IsPlaying(int index)
    {
        if (this.CurrentAnimationIndex == index && this.animationState == SpriteState.Playing)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks to see if an animation is playing at the moment.
    /// </summary>
    /// <param name="animationName">Animation name to check.</param>
    /// <returns>Returns true if the animation is playing, false if not.</returns>
    public bool IsPlaying(string animationName)
    {
        int index = this.GetAnimationIndexByName(animationName);

        if (index == this.CurrentAnimationIndex && this.animationState == SpriteState.Playing)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Play a specific animation.
    /// </summary>
    /// <param name="animationIndex">Animation clip index to play.</param>
    public void PlayAnimation(int animationIndex)
    {
        this.PlayAnimation(animationIndex, 0);
    }

    /// <summary>
    /// Play a specific animation.
    /// </summary>
    /// <param name="animationName">Animation name to play.</param>
    public void PlayAnimation(string animationName)
    {
        int index = this.GetAnimationIndexByName(animationName);

        this.PlayAnimation(index, 0);
    }

    /// <summary>
    /// Play an animation with a specific frame.
    /// </summary>
    /// <param name="animationName">Animation name to play.</param>
    /// <param name="frame">Animation frame to play.</param>
    public void PlayAnimation(string animationName, int frame)
    {
        int index = this.GetAnimationIndexByName(animationName);
        this.PlayAnimation(index, frame);
    }

    /// <summary>
    /// Play an animation with a specific frame.
    /// </summary>
    /// <param name="animationIndex">Animation clip index to play.</param>
    /// <param name="frame">Animation frame to play.</param>
    public void PlayAnimation(int animationIndex, int frame)
    {
        // An index past the end, or -1 from a name that was not found, prints the out-of-bounds message.
        if (this.SpriteAnimationClips.Length != 0 && animationIndex >= 0 && animationIndex < this.SpriteAnimationClips.Length)
        {
            if (SpriteAnimationClips[animationIndex] != null)
            {
                // Set the current index of animation.
                this.currentAnimation = animationIndex;

                // update the loop count from zero to positive amount
                this.currentLoopCount = SpriteAnimationClips[this.currentAnimation].Loop;

                // Going to play animation
                this.animationState = SpriteState.Playing;

                // Always start at frame zero or it must be at the start of given frame if the clips are not infinity loops
                if (frame < SpriteAnimationClips[this.currentAnimation].AnimationUVRects.Length && frame > 0)
                {
                    this.currentAnimationFrame = frame;
                }
                else
                {
                    this.currentAnimationFrame = 0;
                }

                // A clip with no packed rects switches state and frame but keeps the old texture
                // and mesh.
                if (SpriteAnimationClips[this.currentAnimation].AnimationUVRects.Length > 0)
                {
                    // Getting first frame to calculate correct ratios
                    this.GenerateRatioComparators();

                    // Resize the sprite in case of frames to fit the areas
                    Texture2D currentAnimationAtlas = SpriteAnimationClips[this.currentAnimation].TextureAtlas;
                    this.ResizeSprite(currentAnimationAtlas);

                    // Play selected animation
                    if (Application.isPlaying)
                    {
                        // Accessing renderer.material at runtime makes a per-object material
                        // instance, so other sprites sharing the material are not changed.
                        this.renderer.material.mainTexture = currentAnimationAtlas;
                    }
                    else
                    {
                        // Editing the shared material since we're not in play mode.
                        this.renderer.sharedMaterial.mainTexture = currentAnimationAtlas;
                    }
                }
            }
            else
            {
                Debug.Log("No animation exists");
            }
        }
        else
        {
            Debug.Log("Animation index out of bounds");
        }
    }

    /// <summary>
    /// Stops current playing animation.
    /// </summary>
    public void StopAnimation()
    {
        this.animationState = SpriteState.Stopped;
        this.currentAnimationFrame = 0;

        // With no clips, or no packed rects in the current one, there is no frame to show.
        if (this.SpriteAnimationClips.Length == 0 || SpriteAnimationClips[currentAnimation].AnimationUVRects.Length == 0)
        {
            return;
        }

        if (this.autoResize)
        {
            Rect currentAnimationInfo = SpriteAnimationClips[this.currentAnimation].AnimationUVRects[this.currentAnimationFrame];
            Texture2D currentAnimationAtlas = SpriteAnimationClips[this.currentAnimation].TextureAtlas;

            // Scale the original size by frame pixel size over the reference frame pixel size.
            // Example: original width 1, frame rect width 0.25 of a 512 px atlas gives 128 px;
            // with a reference of 64 px the width becomes 2.
            this.size.x = (this.originalSpriteSize.x *
                (currentAnimationInfo.width * currentAnimationAtlas.width)) /
                (this.widthRatioComparator);

            this.size.y = (this.originalSpriteSize.y *
                (currentAnimationInfo.height * currentAnimationAtlas.height)) /
                (this.heightRatioComparator);

            this.RebuildMesh();
        }

        this.SetMeshUVS(SpriteAnimationClips[currentAnimation].AnimationUVRects[this.currentAnimationFrame]);
    }

    /// <summary>
    /// Pauses current playing animation.
    /// </summary>
    public void PauseAnimation()
    {
        this.animationState = SpriteState.Paused;
    }

    /// <summary>
    /// Resumes current paused animation.
    /// </summary>
    public void ResumeAnimation()
    {
        this.animationState = SpriteState.Playing;
    }

    /// <summary>
    /// Sets last frame rect by given animation index and frame.
    /// </summary>
    /// <param name="animationName">Animation name to be set.</param>
    /// <param name="frame">Animation frame to play.</param>
    public void PoseAnimation(string animationName, int frame)
    {
        int index = this.GetAnimationIndexByName(animationName);
        this.PoseAnimation(index, frame);
    }

    /// <summary>
    /// Sets last frame rect by given animation index and frame.
    /// </summary>
    /// <param name="animationIndex">Animation clip index to be set.</param>
    /// <param name="frame">Animation frame to play.</param>
    public void PoseAnimation(int animationIndex, int frame)
    {
        if (this.SpriteAnimationClips.Length != 0 && animationIndex >= 0 && animationIndex < this.SpriteAnimationClips.Length)
        {
            if (SpriteAnimationClips[animationIndex] != null)
            {
                // Set the current index of animation.
                this.currentAnimation = animationIndex;

                // update the loop count from zero to positive amount
                this.currentLoopCount = SpriteAnimationClips[this.currentAnimation].Loop;

                // Going to play animation
                this.animationState = SpriteState.Paused;

                // Always start at frame zero or it must be at the start of given frame if the clips are not infinity loops
                if (frame < SpriteAnimationClips[this.currentAnimation].AnimationUVRects.Length && frame > 0)
                {
                    this.currentAnimationFrame = frame;
                }
                else
                {
                    this.currentAnimationFrame = 0;
                }
            }

            // This check sits outside the null-clip test above, so a null clip entry throws here
            // instead of being skipped.
            if (SpriteAnimationClips[animationIndex].AnimationUVRects.Length > 0)
            {
                // Getting first frame to calculate correct ratios
                this.GenerateRatioComparators();

                // Resize the sprite in case of frames to fit the areas
                Texture2D currentAnimationAtlas = SpriteAnimationClips[this.currentAnimation].TextureAtlas;
                this.ResizeSprite(currentAnimationAtlas);

                // Always editing the shared material
                this.renderer.sharedMaterial.mainTexture = currentAnimationAtlas;
            }
        }
    }

    /// <summary>
    /// Completely rebuilds the sprite mesh based on its resolution and size.
    /// </summary>
    public void RebuildMesh()
    {
        // Attempt to load the mesh that's already on the object if still exists.
        this.modelMesh = base.GetComponent<MeshFilter>().sharedMesh;

        // A new mesh needed.
        if (this.modelMesh == null)
        {
            this.modelMesh = new Mesh();
            this.modelMesh.name = "SpriteMesh";

            // Assign new mesh to the sprite
            base.GetComponent<MeshFilter>().sharedMesh = this.modelMesh;
        }

        // Clear vertex and UV data.
        this.modelMesh.Clear();

        // Positions and texture coordinates
        Vector3[] positions = new Vector3[(resolution.X + 1) * (resolution.Y + 1)];
        // Grid of (X+1)*(Y+1) vertices. Example: a resolution of 2x1 gives 3*2 = 6 vertices. A
        // resolution of 0 on either axis divides by zero below.
        Vector2[] uvs = new Vector2[(resolution.X + 1) * (resolution.Y + 1)];

        // The number of array elements is 3 vertex positions per triangle, 2 triangles per quad face,
        // and a single face per unit in the X and Y axes of resolution.
        // Ex: A 1x1 resolution sprite will have 6 vertices, 3 for each tri face.
        int[] tris = new int[6 * resolution.X * resolution.Y];

        // Additional backface arrays in case of 2 sided render.
        Vector3[] backPositions = new Vector3[(resolution.X + 1) * (resolution.Y + 1)];
        Vector2[] backUVs = new Vector2[(resolution.X + 1) * (resolution.Y + 1)];
        int[] backTris = new int[6 * resolution.X * resolution.Y];

        // Calculate where the start of the sprite is.
        float upperLeftX;
        float upperLeftY;

        this.GetUpperLeftPosition(out upperLeftX, out upperLeftY);

        int i = 0;

        // Write positions of sprite mesh.
        for (int y = 0; y <= resolution.Y; ++y)
        {
            for (int x = 0; x <= resolution.X; ++x)
            {
                // Positions.
                float finalPosX = upperLeftX + (x * (size.x / Resolution.X));
                float finalPosY = upperLeftY + (y * (size.y / Resolution.Y));

                switch (plane)
                {
                    case SpritePlane.ZX:
                        {
                            positions[i] = new Vector3(finalPosX, 0, finalPosY);
                            if (twoSided)
                            {
                                // The back face uses the same positions as the front; only the
                                // reversed winding in backTris makes it face the other way.
                                backPositions[i] = new Vector3(finalPosX, -0, finalPosY);
                            }

                            break;
                        }

                    case SpritePlane.XY:
                        {
                            positions[i] = new Vector3(finalPosX, finalPosY, 0);
                            if (twoSided)
                            {
                                backPositions[i] = new Vector3(finalPosX, finalPosY, -0);
                            }

                            break;
                        }

                    case SpritePlane.YZ:
                        {
                            positions[i] = new Vector3(0, finalPosY, finalPosX);
                            if (twoSided)
                            {
                                backPositions[i] = new Vector3(-0, finalPosY, finalPosX);
                            }

                            break;
                        }
                }

                // Texture coordinates.
                uvs[i] = new Vector2((float)x * (1.0f / Resolution.X), (float)y * (1.0f / Resolution.Y));
                if (twoSided)
                {
                    backUVs[i] = new Vector2((float)x * (1.0f / Resolution.X), (float)y * (1.0f / Resolution.Y));
                }

                i++;
            }
        }

        // Write the triangles for the sprite.
        int ti = 0;
        i = 0;
        for (int y = 0; y < resolution.Y; ++y)
        {
            for (int x = 0; x < resolution.X; ++x)
            {
                int bl = i;

                // First face.
                tris[ti + 0] = bl;
                // Winding is bl, then the vertex above it, then bl+1; the back face below uses the
                // opposite order so it is visible from the other side.
                tris[ti + 1] = bl + resolution.X + 1;
                tris[ti + 2] = bl + 1;

                // Second face.
                tris[ti + 3] = bl + resolution.X + 1;
                tris[ti + 4] = bl + resolution.X + 2;
                tris[ti + 5] = bl + 1;

                if (twoSided)
                {
                    // First face.
                    backTris[ti + 0] = bl + positions.Length;
                    backTris[ti + 1] = bl + positions.Length + 1;
                    backTris[ti + 2] = bl + positions.Length + resolution.X + 1;

                    // Second face.
                    backTris[ti + 3] = bl + positions.Length + resolution.X + 1;
                    backTris[ti + 4] = bl + positions.Length + 1;
                    backTris[ti + 5] = bl + positions.Length + resolution.X + 2;
                }

                ti += 6;
                i++;
            }

            // Skips the last vertex of each row, which only closes the row and starts no quad, so
            // bl lands on the start of the next row.
            i++;
        }

        // Combine position and uv array if two sided.
        if (twoSided)
        {
            Vector3[] finalPos = new Vector3[positions.Length + backPositions.Length];
            int[] finalTris = new int[tris.Length + backTris.Length];

            positions.CopyTo(finalPos, 0);
            backPositions.CopyTo(finalPos, positions.Length);

            tris.CopyTo(finalTris, 0);
            backTris.CopyTo(finalTris, tris.Length);

            // Move the array to unity mesh variables
            modelMesh.vertices = finalPos;
            modelMesh.triangles = finalTris;
        }
        else
        {
            // Move the array to unity mesh variables
            modelMesh.vertices = positions;
            modelMesh.triangles = tris;
        }

        // Optimizing the mesh
        modelMesh.Optimize();

        // Recalculating mesh bounds for camera and light culling
        modelMesh.RecalculateBounds();

        // Recal normals for lighting
        modelMesh.RecalculateNormals();

        // If there were any animation in this sprite use its frame for placing uvs
        if (spriteAnimationClips.Length > 0 && currentAnimation <= (spriteAnimationClips.Length - 1))
        {
            // If it has more than one frame then it has animation
            if (spriteAnimationClips[currentAnimation].AnimationUVRects.Length > 0 &&
                currentAnimationFrame <= (spriteAnimationClips[currentAnimation].AnimationUVRects.Length - 1))
            {
                this.SetMeshUVS(spriteAnimationClips[currentAnimation].AnimationUVRects[currentAnimationFrame]);
            }
            else
            {
                if (twoSided)
                {
                    Vector2[] finalUVs = new Vector2[uvs.Length + backUVs.Length];

                    uvs.CopyTo(finalUVs, 0);
                    backUVs.CopyTo(finalUVs, uvs.Length);

                    modelMesh.uv = finalUVs;
                }
                else
                {
                    modelMesh.uv = uvs;
                }
            }
        }
        else
        {
            if (twoSided)
            {
                Vector2[] finalUVs = new Vector2[uvs.Length + backUVs.Length];

                uvs.CopyTo(finalUVs, 0);
                backUVs.CopyTo(finalUVs, uvs.Length);

                modelMesh.uv = finalUVs;
            }
            else
            {
                modelMesh.uv = uvs;
            }
        }

        // Tangents are only generated in edit mode, and they use the UVs that were just set.
        if (!Application.isPlaying)
        {
            this.GenerateTangents(modelMesh);
        }
    }

    /// <summary>
    /// Return the upper left position of current anchor.
    /// <para>For update engine. The vaules passed returning of this method are same as default</para>
    /// </summary>
    /// <param name="upperLeftX">Postion of upper left position x.</param>
    /// <param name="upperLeftY">Postion of upper left position y.</param>
    public void GetUpperLeftPosition(out float upperLeftX, out float upperLeftY)
    {
        upperLeftX = 0.0f;
        upperLeftY = 0.0f;

        // The names describe a different corner than the code: LowerLeft places the mesh origin at
        // the minimum corner, and Upper anchors shift by the full negative size.
        if (anchor == SpriteAnchor.LowerLeft)
        {
            upperLeftX = 0.0f;
            upperLeftY = 0.0f;
        }
        else if (anchor == SpriteAnchor.LowerCenter)
        {
            upperLeftX = -size.x / 2.0f;
            upperLeftY = 0.0f;
        }
        else if (anchor == SpriteAnchor.LowerRight)
        {
            upperLeftX = -size.x;
            upperLeftY = 0.0f;
        }
        else if (anchor == SpriteAnchor.MiddleLeft)
        {
            upperLeftX = 0.0f;
            upperLeftY = -size.y / 2.0f;
        }
        else if (anchor == SpriteAnchor.MiddleCenter)
        {
            upperLeftX = -size.x / 2.0f;
            upperLeftY = -size.y / 2.0f;
        }
        else if (anchor == SpriteAnchor.MiddleRight)
        {
            upperLeftX = -size.x;
            upperLeftY = -size.y / 2.0f;
        }
        else if (anchor == SpriteAnchor.UpperLeft)
        {
            upperLeftX = 0.0f;
            upperLeftY = -size.y;
        }
        else if (anchor == SpriteAnchor.UpperCenter)
        {
            upperLeftX = -size.x / 2.0f;
            upperLeftY = -size.y;
        }
        else if (anchor == SpriteAnchor.UpperRight)
        {
            upperLeftX = -size.x;
            upperLeftY = -size.y;
        }
    }

    /// <summary>
    /// Updates sprite mesh uvs based on the incoming uv rect.
    /// </summary>
    /// <param name="rect">A uv rect.</param>
    public void SetMeshUVS(Rect rect)
    {
        // Texture coordinates
        Vector2[] uvs = new Vector2[(resolution.X + 1) * (resolution.Y + 1)];

        // Additional backface arrays
        Vector2[] backUVs = new Vector2[(resolution.X + 1) * (resolution.Y + 1)];

        int i = 0;

        // Write texture coordinates
        for (int y = 0; y <= resolution.Y; ++y)
        {
            for (int x = 0; x <= resolution.X; ++x)
            {
                // Extracting new width and hight from given rect
                float uvX = rect.x + (x * (rect.width / Resolution.X));
                float uvY = rect.y + (y * (rect.height / Resolution.Y));

                // Texture coordinates
                uvs[i] = new Vector2(uvX, uvY);
                if (twoSided)
                {
                    backUVs[i] = new Vector2(uvX, uvY);
                }

                i++;
            }
        }

        Mesh mesh = null;

        // In runtime use mesh instead of shared mesh for changing properties
        if (Application.isPlaying)
        {
            // MeshFilter.mesh in play mode gives this object its own copy, so UV changes do not
            // spread to other sprites.
            mesh = base.GetComponent<MeshFilter>().mesh;
        }
        else
        {
            // In editor mode just use shared mesh for this animation
            mesh = base.GetComponent<MeshFilter>().sharedMesh;
        }

        if (mesh)
        {
            // Combine uv array if two sided.
            if (twoSided)
            {
                // Combine uv array if two sided.
                Vector2[] finalUVs = new Vector2[uvs.Length + backUVs.Length];

                uvs.CopyTo(finalUVs, 0);
                backUVs.CopyTo(finalUVs, uvs.Length);

                mesh.uv = finalUVs;
            }
            else
            {
                mesh.uv = uvs;
            }
        }
        else
        {
            // With no mesh present, RebuildMesh builds one first, and in play mode it is then
            // cloned so this instance has its own copy.
            this.RebuildMesh();

            // This trick is used for instanceing sprite
            if (Application.isPlaying)
            {
                mesh = (Mesh)Instantiate(base.GetComponent<MeshFilter>().sharedMesh);
                base.GetComponent<MeshFilter>().mesh = mesh;
            }
            else
            {
                mesh = base.GetComponent<MeshFilter>().sharedMesh;
            }

            if (twoSided)
            {
                // Combine uv array if two sided.
                Vector2[] finalUVs = new Vector2[uvs.Length + backUVs.Length];

                uvs.CopyTo(finalUVs, 0);
                backUVs.CopyTo(finalUVs, uvs.Length);

                mesh.uv = finalUVs;
            }
            else
            {
                mesh.uv = uvs;
            }
        }
    }

    /// <summary>
    /// Creates texture atlases and apply it to sprites requested animatin clips.
    /// </summary>
    public void RegenerateTextureAtlases()
    {
        if (this.SpriteAnimationClips != null)
        {
            int counter = 0;
            foreach (SpriteAnimationClip clip in this.SpriteAnimationClips)
            {
                // Clips with no textures keep their old atlas and rects, but the counter still
                // advances so indices stay matched to clip positions.
                if (clip.Textures.Length != 0)
                {
                    // Only instance a new atlas on empty frame spot
                    if (clip.TextureAtlas == null)
                    {
                        // The 32x32 size is only a starting size; PackTextures resizes the atlas
                        // to fit.
                        clip.TextureAtlas = new Texture2D(32, 32);
                    }

                    // Move completed texture to bigger atlas
                    clip.AnimationUVRects = clip.TextureAtlas.PackTextures(clip.Textures, 3);

                    // Changing the name of the atlas to help user find this atlas texture
                    if (clip.AnimationClipName != string.Empty)
                    {
                        clip.TextureAtlas.name = base.name + "-" + clip.AnimationClipName;
                    }
                    else
                    {
                        clip.TextureAtlas.name = base.name + "-Texture" + counter;
                    }

                    // Just set sharedmaterial of current animation atlas to renderer.sharedmterial also update the uv
                    if (counter == this.currentAnimation)
                    {
                        Material material = null;

                        // Caution: Do't reinitialize materialgain and gain use material.mainTexture = because of worse performance
                        // If you want to make sameSprite using different animation consider active sharemeterial to false.
                        if (!Application.isPlaying)
                        {
                            material = this.renderer.sharedMaterial;
                        }
                        else
                        {
                            // The sprite's own instance, as PlayAnimation uses at runtime.
                            material = this.renderer.material;
                        }

                        if (material == null)
                        {
                            // The fallback material uses the built-in Transparent/Diffuse shader,
                            // with the render queue offset by depthLayer, matching Awake.
                            material = new Material(Shader.Find("Transparent/Diffuse"));
                            this.renderer.material = material;
                            material.name = this.gameObject.name + " Sprite Material";

                            // Set initial depth for shader
                            material.renderQueue = 3000 + this.depthLayer;
                        }

                        material.mainTexture = clip.TextureAtlas;
                        // Resets the visible UVs to frame 0 whenever atlases are regenerated,
                        // regardless of the current frame.
                        this.SetMeshUVS(clip.AnimationUVRects[0]);
                    }

                    // Apply filter mode to texture
                    clip.TextureAtlas.filterMode = this.FilterMode;
                }
                counter++;
            }
        }
    }

    /// <summary>
    /// Set frame rate of animation by its name on runtime.
    /// </summary>
    /// <param name="animationName">Method needs the name of animation that cange its frame.</param>
    /// <param name="frameRate">New frame rate per second value.</param>
    public void SetAnimationFrameRateByName(string animationName, int frameRate)
    {
        int animationIndex = this.GetAnimationIndexByName(animationName);

        // Unknown names are ignored instead of throwing.
        if (animationIndex != -1)
        {
            this.spriteAnimationClips[animationIndex].Framerate = frameRate;
        }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Creats atlas bitmap in case of need. Usually used for runtime atlases.
    /// </summary>
    /// <param name="counter">Default counter from RegenerateTextureAtlases method.</param>
    private void SaveAtlasTextureToDisk(int counter)
    {
        // Extracting current animation
        SpriteAnimationClip animation = this.spriteAnimationClips[counter];

        // Checking folder existance
        if (!System.IO.Directory.Exists(Application.dataPath + "/TextureAtlases/" + base.name + "/"))
        {
            System.IO.Directory.CreateDirectory(Application.dataPath + "/TextureAtlases/" + base.name + "/");
        }

        if (animation.AnimationClipName != string.Empty)
        {
            Debug.Log("Texture atlas for animation " + animation.AnimationClipName + " created");
        }
        else
        {
            Debug.Log("Texture atlas for animation " + counter + " created");
        }
    }

    /// <summary>
    /// Applies changes of calculated animation frames
    /// </summary>
    /// <param name="time">Delta time value of current frame.</param>
    private void StepAnimationFrame(float time)
    {
        // Frames only advance when the clip has more than one texture; a single-texture clip falls
        // to the block at the end instead and reports a loop end once each frame interval.
        if (this.SpriteAnimationClips.Length > 0 && this.SpriteAnimationClips[currentAnimation].AnimationUVRects != null &&
            this.SpriteAnimationClips[currentAnimation].Textures.Length > 1)
        {
            currentAnimationTime += time;

            // Recomputed on every step so a frame rate changed through SetAnimationFrameRateByName
            // takes effect at once. A frame rate of 0 gives an infinite interval (float division),
            // so the clip never advances. Example: 12 fps gives about 0.0833 seconds per frame.
            this.SpriteAnimationClips[currentAnimation].TimeBetweenAnimations = 1.0f / this.SpriteAnimationClips[currentAnimation].Framerate;

            if (currentAnimationTime >= this.SpriteAnimationClips[currentAnimation].TimeBetweenAnimations)
            {
                // The accumulator is reset to zero rather than reduced by the interval, so any
                // leftover time is dropped and at most one frame advances per call, however long
                // the delta was.
                currentAnimationTime = 0;

                // A loop count of 0 freezes the frame where it is while the state stays Playing;
                // -1 never reaches 0 here, so it plays without end.
                if (this.CurrentLoopCount != 0)
                {
                    // Forward play
                    if (this.SpriteAnimationClips[currentAnimation].ClipPlayMode == SpritePlayMode.Forward)
                    {
                        currentAnimationFrame++;
                    }
                    else if (this.SpriteAnimationClips[currentAnimation].ClipPlayMode == SpritePlayMode.Backwards)
                    {
                        // Backward play
                        currentAnimationFrame--;
                    }
                    else if (this.SpriteAnimationClips[currentAnimation].ClipPlayMode == SpritePlayMode.PingPong)
                    {
                        // Ping pong play
                        currentAnimationFrame += currentAnimationDirection;
                    }

                    // Check for over extend frame index
                    if (currentAnimationFrame >= SpriteAnimationClips[currentAnimation].AnimationUVRects.Length || currentAnimationFrame < 0)
                    {
                        if (this.SpriteAnimationClips[currentAnimation].ClipPlayMode == SpritePlayMode.Forward)
                        {
                            // Wrap back to the first frame when clamping is off, the loop count is
                            // -1 or loops remain; after the last loop step back onto the last
                            // valid frame and hold it there.
                            if (!ClampAnimationAtEnd || this.currentLoopCount == -1 || this.currentLoopCount > 1)
                            {
                                currentAnimationFrame = 0;
                            }
                            else
                            {
                                currentAnimationFrame--;
                            }
                        }
                        else if (this.SpriteAnimationClips[currentAnimation].ClipPlayMode == SpritePlayMode.Backwards)
                        {
                            // Mirror of the forward case: wrap to the last frame, or step back
                            // onto frame 0 and hold it.
                            if (!ClampAnimationAtEnd || this.currentLoopCount == -1 || this.currentLoopCount > 1)
                            {
                                currentAnimationFrame = (SpriteAnimationClips[currentAnimation].AnimationUVRects.Length - 1);
                            }
                            else
                            {
                                currentAnimationFrame++;
                            }
                        }
                        else if (this.SpriteAnimationClips[currentAnimation].ClipPlayMode == SpritePlayMode.PingPong)
                        {
                            // The direction flips, then the frame moves twice in the new
                            // direction: once to undo the overshoot and once to avoid showing the
                            // end frame twice. Example with 4 frames going forward: 3 becomes 4,
                            // then 3, then 2. With a single UV rect this lands on -1.
                            currentAnimationDirection *= -1;
                            currentAnimationFrame += currentAnimationDirection;
                            currentAnimationFrame += currentAnimationDirection;
                        }

                        // Detract loop count at the end of every clip at forward and backward modes. Don't detract for ping pong.
                        if (this.currentLoopCount != -1)
                        {
                            this.currentLoopCount--;
                        }

                        //// Send a message to game object attached to as soon as an animation clip has ended.
                        this.SendMessage("OnAnimationLoopCycleEnded", this, SendMessageOptions.DontRequireReceiver);
                    }

                    // The auto-resize branch does not call SetMeshUVS itself; RebuildMesh applies
                    // the current frame's rect.
                    if (this.autoResize)
                    {
                        Texture2D currentAnimationAtlas = SpriteAnimationClips[currentAnimation].TextureAtlas;

                        this.ResizeSprite(currentAnimationAtlas);
                        // ResizeSprite already calls RebuildMesh, so with auto-resize the mesh is
                        // rebuilt twice for each frame change.
                        this.RebuildMesh();
                    }
                    else
                    {
                        this.SetMeshUVS(SpriteAnimationClips[currentAnimation].AnimationUVRects[currentAnimationFrame]);
                    }

                    // Send a message to game object attached to as soon as the animation frame has changed.
                    this.SendMessage("OnAnimationFrameChanged", this, SendMessageOptions.DontRequireReceiver);
                }
            } // Ends animating frame duration
        } // Ends animationint

        // reapat the animation until requested count
        if (this.SpriteAnimationClips.Length > 0 && this.SpriteAnimationClips[currentAnimation].AnimationUVRects != null &&
            this.SpriteAnimationClips[currentAnimation].Textures.Length == 1)
        {
            currentAnimationTime += time;
            if (currentAnimationTime >= 1.0f / this.SpriteAnimationClips[currentAnimation].Framerate)
            {
                currentAnimationTime = 0;

                // Send a message to game object attached to as soon as an animation clip has ended.
                this.SendMessage("OnAnimationLoopCycleEnded", this, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Resizes the sprite if configured.
    /// </summary>
    /// <param name="atlas">Atlas texture associated with current animation.</param>
    private void ResizeSprite(Texture2D atlas)
    {
        if (this.autoResize)
        {
            // Extracting current first frames to calculate ratio
            Rect currentAnimationInfo = SpriteAnimationClips[currentAnimation].AnimationUVRects[this.currentAnimationFrame];

            // Size only changes in play mode; in the editor the mesh is rebuilt at the stored
            // size.
            if (Application.isPlaying)
            {
                this.size.x = (this.originalSpriteSize.x *
                    (currentAnimationInfo.width * atlas.width)) /
                    (this.widthRatioComparator);
                this.size.y = (this.originalSpriteSize.y *
                    (currentAnimationInfo.height * atlas.height)) /
                    (this.heightRatioComparator);
            }
        }

        // Rebuilding mesh for get the frame size updated.
        this.RebuildMesh();
    }

    /// <summary>
    /// Getting first frame to calculate correct ratios.
    /// </summary>
    private void GenerateRatioComparators()
    {
        // Reads clip 0 frame 0 without bounds checks, so an empty clip list or an empty first clip
        // throws.
        Rect animationInfo0 = SpriteAnimationClips[0].AnimationUVRects[0];
        Texture2D atlas0 = SpriteAnimationClips[0].TextureAtlas;

        if (atlas0 != null)
        {
            // Stored as pixel sizes: UV fraction times atlas pixels. Example: 0.5 of a 256 px
            // atlas gives 128.
            this.widthRatioComparator = animationInfo0.width * atlas0.width;
            this.heightRatioComparator = animationInfo0.height * atlas0.height;
        }
    }

    /// <summary>
    /// Generates tangents for new mesh.
    /// </summary>
    /// <remarks>Tangent space replaced with normal map tengent usage on meshes.</remarks>
    /// <param name="mesh">New mesh with recalculated normals.</param>
    private void GenerateTangents(Mesh mesh)
    {
        // mesh.triangles, vertices, uv and normals each return a fresh array copy, so reading them
        // inside the loops copies the arrays on every access.
        int triangleCount = mesh.triangles.Length / 3;
        int vertexCount = mesh.vertices.Length;

        Vector3[] tan1 = new Vector3[vertexCount];
        Vector3[] tan2 = new Vector3[vertexCount];

        Vector4[] tangents = new Vector4[vertexCount];

        for (long a = 0; a < triangleCount * 3; a += 3)
        {
            // Calculate the indices of the triangle
            // Get the triangle vertices and related UVs
            long i1 = mesh.triangles[a];
            long i2 = mesh.triangles[a + 1];
            long i3 = mesh.triangles[a + 2];

            Vector3 v1 = mesh.vertices[i1];
            Vector3 v2 = mesh.vertices[i2];
            Vector3 v3 = mesh.vertices[i3];

            Vector2 w1 = mesh.uv[i1];
            Vector2 w2 = mesh.uv[i2];
            Vector2 w3 = mesh.uv[i3];

            // Calculate vectors for two of the three edges of the triangle...
            float x1 = v2.x - v1.x;
            float x2 = v3.x - v1.x;
            float y1 = v2.y - v1.y;
            float y2 = v3.y - v1.y;
            float z1 = v2.z - v1.z;
            float z2 = v3.z - v1.z;

            // ...and for their corresponding UV coordinates.
            float s1 = w2.x - w1.x;
            float s2 = w3.x - w1.x;
            float t1 = w2.y - w1.y;
            float t2 = w3.y - w1.y;

            // Calculate the tangent vectors. These both lie in the surface
            // of the triangle and form an orthogonal basis, aligned with the
            // U and V texture coordinates.
            float div = 1.0f / (s1 * t2 - s2 * t1);
            Vector3 sDir = new Vector3(((t2 * x1) - (t1 * x2)) * div, ((t2 * y1) - (t1 * y2)) * div, ((t2 * z1) - (t1 * z2)) * div);

            Vector3 tDir = new Vector3(((s1 * x2) - (s2 * x1)) * div, ((s1 * y2) - (s2 * y1)) * div, ((s1 * z2) - (s2 * z1)) * div);

            tan1[i1] += sDir;
            tan1[i2] += sDir;
            tan1[i3] += sDir;

            tan2[i1] += tDir;
            tan2[i2] += tDir;
            tan2[i3] += tDir;
        }

        for (long a = 0; a < vertexCount; a++)
        {
            // Get the normal and tangent vectors for the given vertex.
            Vector3 n = mesh.normals[a];
            Vector3 t = tan1[a];

            // Orthonormalize: Constrain the tangent to the plane whose normal is the vertex normal. This is described in Gram-Schmidt Orthogonalization.
            // A discussion removing calculations and proofs could be done using Cross product multiplyings.
            tangents[a] = (t - n * Vector3.Dot(n, t)).normalized;

            // Dot:		When both vectors are unit vectors, Acos (dotprod) is the angle between both vectors.
            // When both vectors are perpendicular (at right angle, 90 degrees), Dot is 0. This is because the term Cos(angle) is 0 when angle is 90 degrees.

            // Cross:	Perpendicular to 2 vector. Length is Sin(angle)
            tangents[a].w = (Vector3.Dot(Vector3.Cross(n, t), tan2[a]) < 0.0f) ? -1.0f : 1.0f;
        }

        mesh.tangents = tangents;
    }

    /// <summary>
    /// Gets the index of an animation in the animation clips.
    /// </summary>
    /// <param name="name">Animation name to get its index.</param>
    /// <returns>Animation index otherwise -1.</returns>
    private int GetAnimationIndexByName(string name)
    {
        int counter = 0;
        foreach (SpriteAnimationClip clip in this.SpriteAnimationClips)
        {
            if (clip.AnimationClipName == name)
            {
                return counter;
            }

            counter++;
        }

        return -1;
    }
    #endregion // Helpers
}
