/*
 * Cross-fades a ring of sprites. The sprite at index fades in while the one at lastIndex fades
 * out, at alphaSpeed per second; at full alpha both snap and the pair moves one step on. It
 * destroys itself in the Story state or after Show's time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;

public class AnchorUp : MonoBehaviour
{
    public List<UISprite> sprites;
    /// <summary>
    /// Starts at 1 with lastIndex 0, so the first fade goes from sprite 0 to sprite 1; the list
    /// needs at least two sprites.
    /// </summary>
    int index = 1;
    int lastIndex;
    public float alphaSpeed = 5;
    float speed;

    void Update()
    {
        if (GameControl.Instance.state == GameState.Story)
        {
            Destroy(this.gameObject);
            return;
        }
        if (index == 0)
        {
            lastIndex = sprites.Count - 1;
        }
        speed = alphaSpeed * Time.deltaTime;
        sprites[index].alpha += speed;
        sprites[lastIndex].alpha -= speed;
        if (sprites[index].alpha >= 1)
        {
            sprites[index].alpha = 1;
            sprites[lastIndex].alpha = 0;
            lastIndex = index;
            index++;
            if (index >= sprites.Count)
            {
                index = 0;
            }
        }
    }

    public void Show(float time)
    {
        StartCoroutine(Dispose(time));
    }

    IEnumerator Dispose(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }
}
