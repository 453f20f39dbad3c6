using UnityEngine;

public class Tile : MonoBehaviour {
    Material mat;
    Vector2 offset;
	// Use this for initialization
	void Start () {
        mat = GetComponent<MeshRenderer>().material;
        offset.x = 1;
	}
	
	// Update is called once per frame
	void Update () {
        // Scrolls the texture left. Wrapping keeps the offset in [0, 1), so it never grows without
        // bound.
        offset.x += Time.deltaTime * -0.02f;
        if(offset.x <0)
        {
            offset.x++;
        }
        mat.SetTextureOffset("_MainTex", offset);
        
	}
}
