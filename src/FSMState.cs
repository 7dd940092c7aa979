/// <summary>
/// Base of the player action states. A state is registered under its id and runs Act every frame
/// while it is the current state.
/// </summary>
public abstract class FSMState
{
	protected int stateID;

	public int ID
	{
		get { return stateID; }
	}

	public FSMState(int id)
	{
		stateID = id;
	}

	public virtual void DoBeforeEntering()
	{
	}

	public virtual void DoBeforeLeaving()
	{
	}

	public virtual void Act(float deltaTime)
	{
	}
}
