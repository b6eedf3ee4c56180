public class AnimationManager
{
	public delegate void AnimationHandle();

	public AnimationHandle animationState;

	public void Run()
	{
	}

	public void Stand()
	{
	}

	public void Dead()
	{
	}

	public void DieFlying()
	{
	}

	public void Catch()
	{
	}

	public void FlyUp()
	{
	}

	public void FlyDown()
	{
	}

	public void Spring()
	{
	}

	public void MixLeg()
	{
	}

	public void Accelerate()
	{
	}

	public void CCollisionLift()
	{
	}

	public void CCollisionRight()
	{
	}
}
