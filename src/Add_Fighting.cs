/*
 * Destroys its own GameObject on OnClose and forwards Refresh to the assigned FightingUp.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;

public class Add_Fighting : MonoBehaviour
{
    public FightingUp _FightingUp;

    private void OnClose()
    {
        Object.Destroy(gameObject);
    }

    private void Refresh()
    {
        _FightingUp.Refresh();
    }
}
