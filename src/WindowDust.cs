/*
 * Furniture whose particle renderer follows the sprite depth. Init caches the
 * ParticleSystemRenderer, so Init must run before SetSpriteDepth.
 */
using UnityEngine;

public class WindowDust : Furniture
{
    protected ParticleSystemRenderer theParticlesRend;

    public override void Init(Room theParent)
    {
        base.Init(theParent);
        theParticlesRend = GetComponent<ParticleSystemRenderer>();
    }

    public override void SetSpriteDepth(int spriteDepth)
    {
        base.SetSpriteDepth(spriteDepth);
        theParticlesRend.sortingOrder = spriteDepth;
    }
}
