/*
 * Shifts a renderer's material texture vertically by Perlin noise sampled along time, making a
 * drifting stripe offset.
 */
using UnityEngine;


public class C64AnimatingStripes : MonoBehaviour
{
    public float heightScale = 1f;

    public float xScale = 1f;

    protected Vector2 uvOffset = Vector2.zero;

    public string textureName = "_MainTex";

    protected Material textureToAnimate;

    protected Renderer backgroundMeshRenderer;

    protected void Start()
    {
        backgroundMeshRenderer = GetComponent<Renderer>();
        if (backgroundMeshRenderer != null)
            textureToAnimate = backgroundMeshRenderer.material;
    }

    protected void Update()
    {
        // PerlinNoise returns roughly 0 to 1, so the offset stays near 0 to heightScale. xScale
        // sets the drift speed.
        uvOffset.y = heightScale * Mathf.PerlinNoise(Time.time * xScale, 0.0f);
        textureToAnimate.mainTextureOffset = uvOffset;
    }
}
