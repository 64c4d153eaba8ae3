// Stand-in for the ParticleScaler asset, which scales a particle effect with its model. Particles draw nothing
// here, so it keeps the scale the code sets.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public float particleScale = 1f;
}
