/*
 * Floating damage number that rises and fades, destroying itself after duration seconds.
 */
using UnityEngine;

public class DamageText : MonoBehaviour
{
    TextMesh tm;
    [Tooltip("How long this text should last")] public float duration = 2f;
    [Tooltip("How fast this text should move upwards")] public float speed = 3f;

    void Start()
    {
        Destroy(gameObject, duration);
        tm = GetComponent<TextMesh>();
        GetComponent<MeshRenderer>().sortingLayerName = "DamageText";
    }

    private void Update()
    {
        MoveUpAndFade();
    }

    void MoveUpAndFade()
    {
        transform.position = Vector3.MoveTowards(transform.position, transform.position + Vector3.up, speed * Time.deltaTime);
        // Alpha drops by 1 per second, so fully opaque text turns invisible after about 1 s,
        // before the default 2 s destroy.
        tm.color = new Color(tm.color.r, tm.color.g, tm.color.b, tm.color.a - Time.deltaTime);
    }
}
