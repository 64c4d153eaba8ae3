using UnityEngine;

// The marker of the gamer's own place on the arena ladder, with the effect played when it moves up.
public class ArenaSelfPosItem : MonoBehaviour
{
    public ParticleSystem psEffect;
}
