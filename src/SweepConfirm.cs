/*
 * Sets up one item icon for a sweep prompt: the item is created with sweepNumber and labelled
 * sweepNumber/requireNumber, so 3 and 5 show "3/5".
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class SweepConfirm : MonoBehaviour
{

   public ItemIcon sweepItem;

    public SweepConfirm()
    {
    
    }
   public void SetData(int itemID,int sweepNumber,int requireNumber)
   {
      sweepItem.SetData(new Item(itemID, sweepNumber));
      sweepItem.NeedNum = true;
      sweepItem.SetItemNumber(sweepNumber + "/" + requireNumber);
   }

}
