/*
 * Spawns an explosion where a Bullet-tagged object hits this terrain. It starts whichever of the
 * named particle children exist and removes the whole effect five seconds later.
 */
using UnityEngine;
using System;

public class Terrain : MonoBehaviour
{

    public Transform explosion;

    private Transform FX;

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.transform.tag.CompareTo("Bullet") == 0)
        {
            // Only the first contact point is used for placement, and the effect is spawned
            // unrotated.
            FX = Instantiate(explosion, collisionInfo.contacts[0].point, Quaternion.identity) as Transform;
            // Each child is looked up and checked on its own, so a prefab missing any of these
            // children still fires the rest.
            if (FX.FindChild("ExploDebris1") != null)
            {
                FX.FindChild("ExploDebris1").GetComponent<ParticleEmitter>().emit = true;
            }

            if (FX.FindChild("ExploDebris2") != null)
            {
                FX.FindChild("ExploDebris2").GetComponent<ParticleEmitter>().emit = true;
            }

            if (FX.FindChild("ExploDebris3") != null)
            {
                FX.FindChild("ExploDebris3").GetComponent<ParticleEmitter>().emit = true;
            }

            if (FX.FindChild("ExploFire") != null)
            {
                FX.FindChild("ExploFire").GetComponent<ParticleEmitter>().emit = true;
            }

            if (FX.FindChild("ExploSmoke") != null)
            {
                FX.FindChild("ExploSmoke").GetComponent<ParticleEmitter>().emit = true;
            }

            if (FX.FindChild("ExploSmoke2") != null)
            {
                FX.FindChild("ExploSmoke2").GetComponent<ParticleEmitter>().emit = true;
            }

            if (FX.FindChild("ExploSparks") != null)
            {
                FX.FindChild("ExploSparks").GetComponent<ParticleEmitter>().emit = true;
            }

            if (FX.FindChild("ExploSparks2") != null)
            {
                FX.FindChild("ExploSparks2").GetComponent<ParticleEmitter>().emit = true;
            }
            if (FX.FindChild("ExploBomb") != null)
            {
                // ExploBomb uses a ParticleSystem, unlike the ParticleEmitter children above, so
                // it is started with Play instead of the emit flag.
                FX.FindChild("ExploBomb").GetComponent<ParticleSystem>().Play();
            }

            // The delay applies only to the spawned effect; the bullet object is not touched here.
            Destroy(FX.gameObject, 5);
        }
    }
}
