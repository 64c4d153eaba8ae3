/*
 * Kinds of confirmation dialog, including checkbox and countdown variants.
 */
using Destiny.Game;

public enum ConfirmType
{
    Confirm,
    Alert,
    CheckBoxConfirm,
    //倒计时 
    CountDownConfirm
}
