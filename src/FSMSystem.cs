using System.Collections.Generic;

/// <summary>
/// Holds the states by id. The first state added is current (without being entered); ChangeState
/// runs at once, so it is safe from inside the current state's Act.
/// </summary>
public class FSMSystem
{
	private Dictionary<int, FSMState> states = new Dictionary<int, FSMState>();
	private FSMState currentState;

	public FSMState CurrentState
	{
		get { return currentState; }
	}

	public int CurrentStateID
	{
		get { return currentState == null ? 0 : currentState.ID; }
	}

	public void AddState(FSMState state)
	{
		states[state.ID] = state;
		if (currentState == null)
		{
			currentState = state;
		}
	}

	/// <summary>
	/// Id 0 and unknown ids are ignored.
	/// </summary>
	public void ChangeState(int id)
	{
		FSMState next;
		if (id == 0 || !states.TryGetValue(id, out next))
		{
			return;
		}
		currentState.DoBeforeLeaving();
		currentState = next;
		currentState.DoBeforeEntering();
	}
}
