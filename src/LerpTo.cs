/*
 * Slides an object from where it starts, after being moved under the MainCanvas, toward v over
 * about one second, then destroys it.
 */
using UnityEngine;

public class LerpTo : MonoBehaviour
{
    float amount;

    public Vector3 v;

    public Vector3 m;

    void Start()
    {
        transform.parent = GameObject.Find("MainCanvas").transform;
        m = transform.position;
    }

    void Update()
    {
        transform.position = Vector3.Lerp (m, v, amount);
        if (amount >= 1)
        {
            Destroy(gameObject);
            return;
        }

        amount += Time.deltaTime;
    }
}
