/*
 * Plays the next animator state in AnimatorName each time the sibling ButtonBase is released. It
 * can also keep advancing on its own every AutoNextTime seconds until the list ends, or forever
 * with Loop set.
 */
using UnityEngine;

public class ButtonAnimatorControl : MonoBehaviour {
    public Animator AnimatorCon;
    public string[] AnimatorName;
    ButtonBase button;
    int index;
    public bool Loop;
    public float AutoNextTime;
    float curTime;
    bool toEnd;

    void Awake() {
        button = GetComponent<ButtonBase>();
        button.PressFunc = OnPressUp;
        index = 0;
        toEnd = true;
    }

    void OnPressUp(bool isDown) {
        if (!isDown) {
            PlayNext();
        }
    }

    void PlayNext() {
        AnimatorCon.Play(AnimatorName[index], 0, 0f);
        index++;
        toEnd = false;
        curTime = 0f;
        // Example with three names and Loop off: a press plays the first, the other two follow by
        // timer, then index wraps to 0 and toEnd stops the timer until the next press.
        if (index >= AnimatorName.Length) {
            index = 0;
            if (Loop) {
                toEnd = false;

            } else {
                toEnd = true;
            }
        }
    }

    void Update() {
        if (!toEnd && AutoNextTime > 0f) {
            curTime += Time.deltaTime;
            if (curTime >= AutoNextTime) {
                PlayNext();
            }
        }
    }
}
