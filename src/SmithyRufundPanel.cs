/*
 * Shows one icon holding a given forge-coin amount, with its number displayed.
 */
using Destiny.Game;

public class SmithyRufundPanel : EffectAnimator {
    public ItemIcon coinItem;

    private void Start() { }

    public void SetData(int forgeCoin){
        this.coinItem.SetGameValue(new GameValue {Type = GameValueType.ForgeCoin, Value = forgeCoin});
        this.coinItem.NeedNum = true;
    }
}
