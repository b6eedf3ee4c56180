using UnityEngine;

/// <summary>
/// The runner's clips on the character's Animation. GameRunner calls animationState every frame:
/// a looping clip starts if it is not playing; a clip played once starts when its method becomes
/// the state and, at its end, hands on as an animation event would (a bump back to running, the
/// catch to the revive countdown, the flying death to the fall that ends in it).
/// </summary>
public class AnimationManager
{
	public delegate void AnimationHandle();

	public AnimationHandle animationState;
	public Animation animation;

	private AnimationHandle started;

	public void Run()
	{
		Loop("run");
	}

	public void Stand()
	{
		Loop("stand");
	}

	public void Dead()
	{
		Once("dead", null);
	}

	public void DieFlying()
	{
		Once("die_flying", FlyingDown);
	}

	public void Catch()
	{
		Once("catch", CountDown);
	}

	public void FlyUp()
	{
		Loop("fly_up");
	}

	public void FlyDown()
	{
		Loop("fly_down");
	}

	public void Spring()
	{
		Loop("spring");
	}

	public void MixLeg()
	{
		Once("mix_leg", BackToRun);
	}

	public void Accelerate()
	{
		Loop("accelerate");
	}

	public void CCollisionLift()
	{
		Once("collision_left", BackToRun);
	}

	public void CCollisionRight()
	{
		Once("collision_right", BackToRun);
	}

	public void Jump()
	{
		Once("jump", null);
	}

	public void JumpSecond()
	{
		Once("jump_second", null);
	}

	public void Roll()
	{
		Once("roll", null);
	}

	void Loop(string clip)
	{
		if (animation == null || animation.IsPlaying(clip))
			return;
		animation[clip].wrapMode = WrapMode.Loop;
		animation.Play(clip);
	}

	/// <summary>
	/// Each assignment of the state is a new delegate, so a repeated bump plays its clip again.
	/// At the end the state is left empty (the last pose holds) unless end sets the next one.
	/// </summary>
	void Once(string clip, AnimationHandle end)
	{
		if (!ReferenceEquals(started, animationState))
		{
			started = animationState;
			if (animation != null)
			{
				animation[clip].wrapMode = WrapMode.Once;
				animation.Play(clip);
			}
		}
		else if (animation == null || !animation.IsPlaying(clip))
		{
			animationState = null;
			if (end != null)
				end();
		}
	}

	void BackToRun()
	{
		if (GameRunner.playerState == GameRunner.PlayerState.run)
			animationState = new AnimationHandle(Run);
	}

	void CountDown()
	{
		GameUIManager.uiManager.ShowCountDownPanel();
	}

	void FlyingDown()
	{
		FllowTarget camera = GameRunner.MainCamera.GetComponent<FllowTarget>();
		camera.StartCoroutine(camera.SetPlayerFlyingDown());
	}
}
