/*
 * Counts the stones held above each stone's MinNumber, shows that count and the coins they yield,
 * and returns the coin total to the caller.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class AcademyDecomposeItem : MonoBehaviour
{
    public Rarity Rarity;
    public UILabel TxtStoneNum;
    public UILabel TxtGainCoin;

    void Awake()
    {
        Reset();
    }

    public int SetData(object obj)
    {
        Reset();
        int num = 0;
        int coin = 0;
        DecomposeStone_UI ui = (DecomposeStone_UI)obj;

        for (int i = 0; i < ui.stoneList.Count; i++)
        {
            var item = ui.stoneList.Get(i);
            // Stones at or below their MinNumber add nothing.
            if (item.Number <= item.MinNumber)
            {
                continue;
            }

            // For example, Number 12, MinNumber 2 and DecomposeCoin 5 give 10 stones and 50 coins.
            int tmp = item.Number - item.MinNumber;
            int tcoin = item.Data.DecomposeCoin * tmp;

            num += tmp;
            coin += tcoin;
        }

        TxtStoneNum.text = num.ToString();
        TxtGainCoin.text = coin.ToDigital();

        return coin;
    }

    public void Reset()
    {
        TxtStoneNum.text = "0";
        TxtGainCoin.text = "0";
    }
}
