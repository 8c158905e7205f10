/*
 * Bakes the renderer's lightmap scale and offset into the mesh's second UV set once at start, then
 * removes itself.
 */
using UnityEngine;

public class LightMapUV : MonoBehaviour {

    public GameObject obj_1;
    private MeshFilter m1;

    
    
    int i;
    void Start()
    {

        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Vector2[] uv = mesh.uv2;
        Vector4 scaleOffset = GetComponent<Renderer>().lightmapScaleOffset;
       
        for ( i= 0; i < uv.Length; i++)
        {
            Vector2 tmp = uv[i];
            // Each UV becomes uv*scale+offset, e.g. (0.5,0.5) with scaleOffset (0.5,0.5,0.25,0)
            // gives (0.5,0.25).
            tmp.x = tmp.x * scaleOffset.x + scaleOffset.z;
            tmp.y = tmp.y * scaleOffset.y + scaleOffset.w;
            uv[i] = tmp;
        }
        mesh.uv2 = uv;
        // The identity scale/offset stops the baked UVs from being transformed a second time.
        GetComponent<Renderer>().lightmapScaleOffset = new Vector4(1, 1, 0, 0);
        Destroy(this);
    }
    
	
    
}
