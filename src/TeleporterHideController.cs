/*
 * Hides characters that enter a teleporter trigger. The first time a collider carrying a
 * BaseController stays inside, it plays the teleporter sound, spawns the effect named by
 * StrEnterEffect and deactivates that object. listCollider remembers handled colliders, so each
 * one triggers this once.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;
using System.Collections.Generic;

public class TeleporterHideController : MonoBehaviour
{
    public string StrEnterEffect;
    public int Mode = 0;//做d2光效类型 0：做出来穿过传送门的角色；1：做传送门上好了

    List<Collider> listCollider;

    void Awake()
    {
        listCollider = new List<Collider>();
    }

    void OnTriggerStay(Collider collider)
    {
        if (listCollider.Contains(collider) == true)
        {
            return;
        }
        if (collider.GetComponent<BaseController>() != null)
        {
            Vector3 pos = Vector3.zero;
            // Mode 0 places the effect on the character and 1 on the teleporter; any other value
            // leaves it at the world origin.
            switch (Mode)
            {
                case 0:
                    pos = collider.transform.position;
                    break;
                case 1:
                    pos = transform.position;
                    break;
            }
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.EnterOutTeleporter, false, string.Empty, 1f, -1f, string.Empty);
            EffectFactory.CreateEffect(BattleEffectShowType.Effect, pos, "Region1/Battle/Effect/new/" + StrEnterEffect, 0, -1, 1, null);
            collider.gameObject.SetActive(false);
            listCollider.Add(collider);
        }
    }
}
