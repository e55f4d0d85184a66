/*
 * Makes a barrel explode when it receives OnDead. The barrel is destroyed and an optional wreck
 * prefab is placed at its pose. If an effect prefab is set, the sound plays and each
 * CharacterHealth found in the radius on the character layer takes damage that WeaponManager
 * scales by distance.
 */
using UnityEngine;
using CoverShooter;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/General/Barrel")]
    public class Barrel : MonoBehaviour
    {
        [SerializeField]
        GameObject _afterExplosionBarrelPrefab;

        [SerializeField]
        GameObject _explosionParticleEffectPrefab;
        [SerializeField]
        LayerMask _characterLayer;
        [SerializeField]
        float _explosionDamage = 250f;
        [SerializeField]
        float _explosionRadius = 10;

        void OnDead()
        {
            // Unity defers Destroy to the end of the frame, so transform and gameObject stay
            // usable for the rest of this method.
            Destroy(gameObject);
            if (_afterExplosionBarrelPrefab)
            {
                Instantiate(_afterExplosionBarrelPrefab, transform.position, transform.rotation);
            }
            // Damage is dealt only inside this check, so a barrel without an effect prefab hurts
            // no one.
            if (_explosionParticleEffectPrefab)
            {
                AkSoundEngine.PostEvent("Play_BarrelExplosion", gameObject);
                Instantiate(_explosionParticleEffectPrefab, transform.position, transform.rotation);
                // Only colliders on layers in _characterLayer are returned.
                Collider[] colls = Physics.OverlapSphere(transform.position, _explosionRadius, _characterLayer.value);

                for (int i = 0; i < colls.Length; i++)
                {
                    // Only colliders whose own GameObject has a CharacterHealth count; a character
                    // is damaged once for each such collider inside the sphere.
                    CharacterHealth charHealth = colls[i].GetComponent<CharacterHealth>();
                    if (charHealth)
                    {
                        // Distance runs from the barrel to the character's transform, not to the
                        // collider, so a character whose pivot is 4 units away is damaged as if 4
                        // units away.
                        charHealth.Deal(Singleton<WeaponManager>.Instance.GetDistanceBasedExplosionDamge(_explosionDamage, (charHealth.transform.position - transform.position).magnitude));
                    }
                }
            }
        }
    }
}
