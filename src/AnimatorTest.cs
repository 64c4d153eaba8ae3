/*
 * A test driver: it loads sources synchronously, initializes the sibling AnimatorEx from
 * MobSourceID, then plays Idle, Attack01 or Run whenever CurrentState changes to 1, 2 or 3.
 */
using UnityEngine;

public class AnimatorTest : MonoBehaviour
{
    public int CurrentState = 0;
    AnimatorEx ani ;
    int last;
	public int MobSourceID = 1;

	private void Init()
    {
        Destiny.Game.SourceLoader.LoadSourcesSync(false);
		ani.InitByModelID(MobSourceID);
        CurrentState = 1;
    }
    void Start()
    {
        ani = this.GetComponent<AnimatorEx>();
        ani.state = ani.defaultState;
        this.Init();
        // last starts at 0 and Init sets CurrentState to 1, so the first FixedUpdate also plays
        // Idle.
        ani.Play(CurrentState.EnumToString());
    }
    void FixedUpdate()
    {
        if (last != CurrentState)
        {
            switch (CurrentState)
            {
                case 1:
                    ani.Play("Idle");
                    break;
                case 2:
                    ani.Play("Attack01");
                    break;
                case 3:
                    ani.Play("Run");
                    break;
            }
            last = CurrentState;
        }
    }
}
