/*
 * Builds a vertex-coloured mesh just inside the camera's far plane that fills the view with
 * horizontal bands blending from each colour to the next. The camera then clears only depth, so
 * this mesh becomes the background.
 */
using UnityEngine;

public class GradientBackground : MonoBehaviour
{
    public Color[] ColorsArray = { Color.cyan, Color.magenta };

    private void Awake()
    {
        if (!camera)
        {
            Debug.LogError("Must attach GradientBackground script to the camera");
        }

        if (ColorsArray == null || ColorsArray.Length < 2)
        {
            Debug.LogWarning("Add more colors");
            return;
        }
		
		int useLayer = LayerMask.NameToLayer("back_gradient");

        int n = ColorsArray.Length;
        Vector3[] vertices = new Vector3[n * 2];
        Color[] colors = new Color[n * 2];
        // n colour rows give 2n vertices and n-1 quads of two triangles each, so two colours give
        // 4 vertices and 6 indices.
        int[] tris = new int[(n - 1) * 6];

        camera.clearFlags = CameraClearFlags.Depth;
        // The plane sits one unit inside the far clip distance so it is not clipped; at far 1000
        // and a 60 degree field of view, h is about 2 * 999 * 0.577, or 1153.
        float far = camera.far - 1;
        float h = 2 * far * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float w = h * camera.aspect;
        float left = w / 2;
        // Rows go down from 0 by step and the plane is raised by h/2, so the rows run from +h/2 to
        // -h/2, filling the view exactly.
        float step = (h / (n - 1));

        for (int i = 0; i < vertices.Length; i += 2)
        {
            int index = i / 2;
            vertices[i] = new Vector3(-left, -step * index, far);
            vertices[i + 1] = new Vector3(left, -step * index, far);
            colors[i] = ColorsArray[index];
            colors[i + 1] = ColorsArray[index];
        }

        int k = 0;
        for (int j = 0; j < tris.Length; j += 6)
        {
            // Each quad joins row vertices k, k+1 with k+2, k+3, so the first quad is triangles
            // 0,1,2 and 1,3,2.
            tris[j] = k;
            tris[j + 1] = k + 1;
            tris[j + 2] = k + 2;
            tris[j + 3] = k + 1;
            tris[j + 4] = k + 3;
            tris[j + 5] = k + 2;
            k += 2;
        }

        Mesh m = new Mesh();
        m.vertices = vertices;
        m.colors = colors;
        m.triangles = tris;

        Material mat = new Material("Shader \"Vertex Color Only\"{Subshader{BindChannels{Bind \"vertex\", vertex Bind \"color\", color}Pass{}}}");

        GameObject go = new GameObject("Gradient Plane", typeof(MeshFilter), typeof(MeshRenderer));
        // Parenting to the camera keeps the plane fixed in view as the camera moves.
        go.transform.parent = transform;
		go.layer = useLayer;
        go.transform.localPosition = new Vector3(0, h / 2, 0);
        go.transform.localRotation = Quaternion.identity;
        go.GetComponent<MeshFilter>().mesh = m;
        go.renderer.material = mat;
    }
}
