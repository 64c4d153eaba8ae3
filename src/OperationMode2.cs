/// <summary>
/// Turns a queue of recorded pointer actions into a per-turn move direction with inertia. MoveReady
/// reads at most one new action per call: a press resets state, a hold sets the direction and
/// remembers it, and a release clears the queue and counts as a click if no hold came between.
/// Releasing a hold of under 20 turns starts a tween that keeps moving in the last direction for
/// roughly 15 more turns. A second release during the tween switches to open-ended movement, and a
/// click or a press kept 5 turns without moving stops everything.
/// </summary>
public class OperationMode2 : OperationBase
{
	private float moveInertia = 3f;

	private float curMoveInertia = 0f;

	private float speedDelta = 0f;

	private float tweenDuration = 0.2f;

	private bool hasTween = true;

	private int lastTweenTimes = 0;

	private int curOperatorTimesHoldTurn = 0;

	private int doubleTouchTurn = 0;

	private int doubleTouchTimes = 0;

	private int holdOnMouseDownTurn = 0;

	private bool isTouchMoving = false;

	private bool isClicked = false;

	private int lastOperatorIndex = 0;

	protected override void MoveReady()
	{
		this.needChangeStopTurn = false;
		int count = this.listOperatorAction.Count;
		if (count == 0)
		{
			this.curMoveDir = 0;
			this.bMouseDown = false;
			this.bMouseHold = false;
			this.bMouseUp = false;
			this.isTouchMoving = false;
			this.isClicked = false;
		}
		else
		{
			// Reads at most one queued action per call; when none is new, the flags and direction
			// from the last call carry over.
			if (this.lastOperatorIndex < count)
			{
				OperatorActionModel operatorActionModel = this.listOperatorAction[this.lastOperatorIndex];
				if (operatorActionModel.ActionType == OperatorActionType.MouseDown)
				{
					this.lastOperatorIndex++;
					this.curMoveDir = 0;
					this.bMouseDown = true;
					this.bMouseHold = false;
					this.bMouseUp = false;
					this.isTouchMoving = false;
					this.isClicked = false;
				}
				else
				{
					if (operatorActionModel.ActionType == OperatorActionType.MouseHold)
					{
						this.lastOperatorIndex++;
						this.isTouchMoving = true;
						this.curMoveDir = operatorActionModel.MoveDir;
						this.oldMoveDir = this.curMoveDir;
						this.bMouseDown = false;
						this.bMouseHold = true;
						this.bMouseUp = false;
					}
					else
					{
						this.listOperatorAction.Clear();
						this.lastOperatorIndex = 0;
						this.curMoveDir = 0;
						this.bMouseDown = false;
						this.bMouseHold = false;
						this.bMouseUp = true;
						if (!this.isTouchMoving)
						{
							this.isClicked = true;
						}
						this.isTouchMoving = false;
					}
				}
			}
		}
		if (this.bMouseDown)
		{
			this.curOperatorTimesHoldTurn++;
			this.holdOnMouseDownTurn++;
		}
		else
		{
			if (this.bMouseHold)
			{
				this.curOperatorTimesHoldTurn++;
				if (this.isTouchMoving)
				{
					this.holdOnMouseDownTurn = 0;
				}
			}
			else
			{
				if (this.bMouseUp)
				{
					if (this.tweenToStop)
					{
						this.curMoveInertia = 0f;
						if (!this.isSpeedUp)
						{
							if (!Destiny.Game.BattleCache.GetInstance().isNoBattleMode)
							{
								this.isSpeedUp = true;
							}
							this.hasTween = false;
						}
					}
					else
					{
						// A hold of 20 turns or more stops dead on release; shorter holds start
						// the inertia tween.
						if (this.curOperatorTimesHoldTurn >= 20)
						{
							this.speedDelta = 0f;
							this.curMoveInertia = 0f;
							this.curMoveDir = 0;
							this.tweenToStop = false;
							this.hasTween = true;
						}
						else
						{
							this.tweenToStop = true;
						}
						this.isSpeedUp = false;
					}
					this.curOperatorTimesHoldTurn = 0;
				}
			}
		}
		if (this.tweenToStop)
		{
			// A click or a press held 5 turns without moving cancels inertia at once with stopTurn
			// 999; the natural end of the tween sets stopTurn 0, and needChangeStopTurn flags
			// both.
			if (this.isClicked || this.holdOnMouseDownTurn >= 5)
			{
				this.curMoveInertia = 0f;
				this.curMoveDir = 0;
				this.tweenToStop = false;
				this.hasTween = true;
				this.stopTurn = 999;
				this.needChangeStopTurn = true;
			}
			else
			{
				if (this.hasTween)
				{
					if (this.curMoveInertia < this.moveInertia)
					{
						// Steps of 0.2 up to 3 give roughly 15 turns of inertia.
						this.curMoveInertia += this.tweenDuration;
						this.curMoveDir = this.oldMoveDir;
					}
					else
					{
						this.curMoveInertia = 0f;
						this.curMoveDir = 0;
						this.tweenToStop = false;
						this.stopTurn = 0;
						this.needChangeStopTurn = true;
					}
				}
				else
				{
					this.curMoveDir = this.oldMoveDir;
				}
			}
		}
		if (this.curMoveDir == 0)
		{
			this.isSpeedUp = false;
		}
	}
}
