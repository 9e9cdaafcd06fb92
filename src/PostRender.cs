using UnityEngine;

/// <summary>
/// Renders both eyes into one side-by-side texture, then draws it through a lens-distortion mesh
/// with an orthographic camera on layer 31.
/// </summary>
public class PostRender : MonoBehaviour
{
    public int postRenderCamDepth;

    public float eyeSeperationRange;

    #region Private Members

    private float eyeHeightRange;
    private float eyeRealSeperation;

    private int eyeSeperation;         // nSeparation
    private int eyeHeight;             // nYOffset

    public Camera[] arrCamera;
    private float[] coef;             // 新公式
    private int meshWidth;            //40
    private int meshHeight;           //40

    private MeshFilter meshFilter;
    private float[] distortedFOV;
    private float[] realFOV;          //Infomation about FOV

    private Material meshMaterial;
    private RenderTexture stereoScreen;
    private Mesh distortionMesh;
    #endregion

    void Start()
    {
        // Width and height are taken as landscape regardless of current orientation: the longer
        // side is width.
        screenWidth = (Screen.width < Screen.height) ? Screen.height : Screen.width;
        screenHeight = (Screen.width > Screen.height) ? Screen.height : Screen.width;
        stereoScreen = new RenderTexture(screenWidth, screenHeight, postRenderCamDepth, RenderTextureFormat.ARGB32);
        meshMaterial = new Material(_shader);

        // 6.4 centimetres between the eyes, in metres.
        eyeRealSeperation = 6.4f/100.0f;

        // The eye cameras created here take eyeRealSeperation and stereoScreen, which must already
        // be set.
        CreateScene();
        // Ratio of a 6.4 unit separation to the physical screen width reported by Platform;
        // clamped to [0,1] below.
        eyeSeperationRange = 6.4f/Platform.getScreenWidth();
        eyeHeightRange = 3.6f/Platform.getScreenHeight();

        eyeSeperationRange = Mathf.Clamp01(eyeSeperationRange);
        eyeHeightRange = Mathf.Clamp01(eyeHeightRange);

        // Example: 1920 px wide with ratio 0.5 gives 960 px between lens centres.
        eyeSeperation = (int)(screenWidth * eyeSeperationRange);
        eyeHeight = (int)(screenHeight * eyeHeightRange);

        // Radial distortion coefficients: distort(r) = r(1 + 0.34r² + 0.55r⁴).
        coef = new float[] { 0.34f, 0.55f };

        // 40x40 vertices per eye, so 3200 vertices and 2*39*39 quads in total.
        meshWidth = 40;
        meshHeight = 40;

        // distortInv uses coef, so coef must be set before both FOV calls.
        distortedFOV = GetDistortedFOV();
        realFOV = GetRealFOV(distortedFOV);

        distortionMesh = BuildStereoScreenMesh();
        meshFilter.mesh = distortionMesh;
    }

    void OnDestroy()
    {
        Destroy(stereoScreen);
        Destroy(meshMaterial);
    }

    private Mesh BuildStereoScreenMesh()
    {
        Mesh mesh = new Mesh();

        Vector3[] vertices;
        Vector2[] uvs;

        // This will compute the vertices and UV
        ComputeMeshVertices(out vertices, out uvs);

        // Contruct the indices
        int[] indices = ComputeMeshIndices(meshWidth, meshHeight);

        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = indices;

        return mesh;
    }

    private void CreateScene()
    {
        Camera camera = transform.GetComponent<Camera>();
        camera.clearFlags = CameraClearFlags.SolidColor;
        camera.backgroundColor = Color.black;
        camera.depth = postRenderCamDepth;
        // This camera sees only layer 31, where the distortion mesh lives.
        camera.cullingMask = (1 << 31);
        camera.orthographic = true;
        // Orthographic size 0.5 makes the visible height one unit, matching mesh v in [-0.5, 0.5].
        camera.orthographicSize = 0.5f;

        GameObject go = new GameObject("RenderMesh");
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;

        meshFilter = go.AddComponent<MeshFilter>();
        MeshRenderer meshRender = go.AddComponent<MeshRenderer>();
        meshRender.material = meshMaterial;
        go.layer = 31;      // PostVRCamera
        for (int i = 0; i < arrCamera.Length; i++)
        {
            CreateCameraChildEye(arrCamera[i]);
            // Source cameras are disabled; only their child eye cameras render.
            arrCamera[i].enabled = false;
        }
    }

    private void CreateCameraChildEye(Camera camera)
    {
        if (camera == null) return;

        string[] strEyeName = { "LeftEye", "RightEye" };

        for (int i = 0; i < 2; i++)
        {
            GameObject goEye = new GameObject(strEyeName[i]);
            goEye.transform.parent = camera.transform;

            Camera cameraEye = goEye.AddComponent<Camera>();
            cameraEye.CopyFrom(camera);
            // Eye cameras must not see layer 31, or the distortion mesh would be drawn into its
            // own source texture.
            cameraEye.cullingMask &= ~(1 << 31);      // Remove post render layer
            // Left eye fills the left half of the texture, right eye the right half.
            cameraEye.rect = new Rect(0.5f * i, 0.0f, 0.5f, 1.0f);
            cameraEye.targetTexture = stereoScreen;

            Skybox skybox = camera.GetComponent<Skybox>();
            if (skybox != null)
            {
                Skybox skyboxClone = cameraEye.gameObject.AddComponent<Skybox>();
                skyboxClone.material = skybox.material;
                skyboxClone.enabled = skybox.enabled;
            }

            // Offsets are -half and +half of the separation, left to right.
            goEye.transform.localPosition = new Vector3(eyeRealSeperation* (i * 1.0f - 0.5f), 0.0f, 0.0f);      // 偏向
            goEye.transform.localRotation = Quaternion.identity;
        }
    }

    #region Vaupaun Render Functions

    void OnRenderObject()
    {
        // Rebinds the stereo texture to the mesh material every render.
        meshMaterial.SetTexture("_MainTex", stereoScreen);
    }

    /// <summary>
    /// Computes the vertices and UVs of the distortion mesh
    /// </summary>
    void ComputeMeshVertices(out Vector3[] vertices, out Vector2[] uvs)
    {
        // Vertices are laid out eye by eye, then row by row, then column by column;
        // ComputeMeshIndices depends on this order.
        vertices = new Vector3[2 * meshWidth * meshHeight];
        uvs = new Vector2[2 * meshWidth * meshHeight];

        float aspectRatio = screenWidth * 1f / screenHeight;

        float offsetY = 0f;

        int vidx = 0;   // vertex index

        // For each eye
        for (int eye = 0; eye < 2; eye++)
        {
            for (int j = 0; j < meshHeight; j++)
            {
                for (int i = 0; i < meshWidth; i++, vidx++)
                {
                    // First compute the spatial position along the mesh 
                    float u = i / (float)(meshWidth - 1);      //[0, 1]
                    float v = j / (float)(meshHeight - 1);     //[0, 1]

                    // Seperate the U coordinate for each eye
                    float s = u;
                    float t = v;    // texture-space coordinate, which is u.

                    // Now find out the right FOV to use (in tan-angle space)
                    float xfov = Mathf.Lerp(distortedFOV[0], distortedFOV[1], u);
                    float yfov = Mathf.Lerp(distortedFOV[3], distortedFOV[2], v);

                    // Compute the distortion scaling factor
                    float radius = Mathf.Sqrt(xfov * xfov + yfov * yfov);
                    // At the exact centre radius is zero and the divisions below would give NaN.
                    float factor = distortInv(radius);

                    xfov = (xfov * factor) / radius;        // Coordinates in tan-angle space.
                    yfov = (yfov * factor) / radius;

                    // Compute the distortd u and v mapping to the U-V mesh (in tan-angle space)
                    u = (xfov - realFOV[0]) / (realFOV[1] - realFOV[0]);     //[0, 1)
                    v = (yfov - realFOV[3]) / (realFOV[2] - realFOV[3]);     //(1, 0]

                    // left eye
                    if (eye == 0)
                    {
                        // Left eye occupies x below zero; the right eye mirrors it with the sign
                        // flipped, and s picks that eye's half of the texture.
                        u = (offsetY + u * 0.5f - 0.5f) * aspectRatio;  // [-s, s);  s > 1
                        s /= 2;                                         // [0,1) 
                    }
                    else // right eye
                    {
                        u = -(offsetY + u * 0.5f - 0.5f) * aspectRatio; // [-s, s); s>1
                        s = 1.0f - s / 2;  // [1, 0]
                    }

                    v = v - 0.5f;                                      // [-1， 1)

                    vertices[vidx] = new Vector3(u, v, 1f);
                    uvs[vidx] = new Vector2(s, t);
                }
            }
        }
    }

    /// <summary>
    /// Computes the indices needed to construct the mesh to apply the distortion shader.
    /// </summary>
    int[] ComputeMeshIndices(int width, int height)
    {
        // Six indices per quad; row 0 and column 0 never start a quad, giving (w-1)(h-1) quads per
        // eye.
        int[] indices = new int[2 * (width - 1) * (height - 1) * 6];
        int halfwidth = width / 2; //32
        int halfheight = height / 2;  //32

        int vidx = 0;
        int iidx = 0;

        // For each eye
        for (int e = 0; e < 2; e++)
            for (int j = 0; j < height; j++)//0-31
                for (int i = 0; i < width; i++, vidx++)//0-31
                {
                    if (i == 0 || j == 0)
                        continue;

                    // Build a quad.  Lower right and upper left quadrants have quads with the triangulation along the opposite
                    if ((i <= halfwidth) == (j <= halfheight))
                    {
                        indices[iidx++] = vidx;
                        // vidx - width is the vertex directly above in the previous row.
                        indices[iidx++] = (vidx - width);
                        indices[iidx++] = (vidx - width - 1);
                        indices[iidx++] = (vidx - width - 1);
                        indices[iidx++] = (vidx - 1);
                        indices[iidx++] = (vidx);
                    }
                    else
                    {
                        indices[iidx++] = vidx - 1;
                        indices[iidx++] = vidx;
                        indices[iidx++] = vidx - width;
                        indices[iidx++] = vidx - width;
                        indices[iidx++] = vidx - width - 1;
                        indices[iidx++] = vidx - 1;
                    }
                }

        return indices;
    }

    float[] GetRealFOV(float[] distFOV)
    {
        float[] real = new float[4];

        for (int i = 0; i < 4; i++)
        {
            real[i] = distortInv(distFOV[i]);
        }

        return real;
    }

    float[] GetDistortedFOV()
    {
        // Returns tan-angle limits as left, right, bottom, top, normalized by the half-screen
        // width and full height.
        float vSeparation = (eyeSeperation - screenWidth) / 2f;
        float hSeparation = (eyeSeperation) / 2f;
        float top = -screenHeight;
        float bottom = screenHeight - eyeHeight;

        // 矫正
        float hAspectRatio = screenWidth / 2;
        float vAspectRatio = screenHeight;

        vSeparation /= hAspectRatio;
        hSeparation /= hAspectRatio;
        bottom /= vAspectRatio;
        top /= vAspectRatio;

        return new float[] { vSeparation, hSeparation, bottom, top };
    }

    /// <summary>
    /// Implementation of the equation to find the distortion.
    /// </summary>
    public float distort(float r)
    {
        // Evaluated with Horner's rule in r² over coef.
        float rSquared = r * r;
        float total = 0f;
        int i;
        for (i = coef.Length - 1; i >= 0; i--)
        {
            total = rSquared * (total + coef[i]);
        }

        return (total + 1f) * r;
    }

    /// <summary>
    /// Implementation of the equation to find the distortion inverse.
    /// </summary>
    public float distortInv(float radius)
    {
        // Secant method iterations on the distortion function
        float x0 = 0.0f;
        float x1 = 1f;

        float y0 = radius - distort(x0);
        float y1;
        while (Mathf.Abs(x1 - x0) > 0.0001f)
        {
            y1 = radius - distort(x1);
            float interpolate = x1 - y1 * ((x1 - x0) / (y1 - y0));
            x0 = x1;
            x1 = interpolate;
            y0 = y1;
        }

        return x1;
    }

    int screenWidth;
    int screenHeight;

    /// <summary>
    /// Setting recomputes the pixel separation and the FOV arrays, then rebuilds the distortion
    /// mesh in place of the old one.
    /// </summary>
    public float EyeSeperationRange
    {
        set
        {
            eyeSeperationRange = Mathf.Clamp01(value);
            eyeSeperation = (int)(screenWidth * eyeSeperationRange);
            distortedFOV = GetDistortedFOV();
            realFOV = GetRealFOV(distortedFOV);
            Destroy(distortionMesh);
            distortionMesh = BuildStereoScreenMesh();
            meshFilter.mesh = distortionMesh;
        }
        private get { return eyeSeperationRange; }
    }

    public Shader _shader = null;

    #endregion
}
