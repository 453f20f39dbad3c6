using UnityEngine;

public class offseteditor : MonoBehaviour {


    public Material mat;
    Vector2 v;
    float offset;
    public float dir = 1f;

    void Start()
    {
        // Uses the renderer's material instance so other users of the shared material are not
        // changed.
        mat = GetComponent<MeshRenderer>().material;
    }
    // Update is called once per frame
    void Update ()
    {
        // Scrolls the texture vertically, either way as dir says.
        offset += Time.deltaTime * dir;

        v.y = offset;


        // Wraps at 1 or -1, which tile to the same look, so the offset never grows without bound.
        if (offset >= 1f || offset <= -1f)
        {
            v.y = 0f;
            offset = 0f;
        }

        mat.SetTextureOffset("_MainTex", v);

    }
}
