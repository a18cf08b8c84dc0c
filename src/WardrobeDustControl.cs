/*
 * Scales this object's dust particles with its x position, mapped over the span from −1.0625 to
 * −0.6875.
 */
using UnityEngine;

public class WardrobeDustControl : MonoBehaviour
{
    public ParticleSystem dustParticles;

    float dustAlphaMap;
    float dustXSizeMap;
    float dustPosMap;

    // Update is called once per frame
    void LateUpdate()
    {
        // Each value is clamped to its end values outside the span. At x = −0.875 the fraction is
        // 0.5, giving alpha 0.5, box width 0.125 and a local x of −0.9375.
        dustAlphaMap = Mathf.Lerp(0f, 1, Mathf.InverseLerp(-1.0625f, -0.6875f, transform.position.x));
        dustXSizeMap = Mathf.Lerp(0f, 0.25f, Mathf.InverseLerp(-1.0625f, -0.6875f, transform.position.x));
        dustPosMap = Mathf.Lerp(-1f, -0.875f, Mathf.InverseLerp(-1.0625f, -0.6875f, transform.position.x));

        // Changes to the main and shape module structs apply directly to the particle system.
        var main = dustParticles.main;
        main.startColor = new Color(1, 1, 1, dustAlphaMap);

        var shape = dustParticles.shape;
        shape.box = new Vector3(dustXSizeMap, 1.5f, 0);
        dustParticles.transform.localPosition = new Vector3(dustPosMap, 1.25f, 0);
    }
}
