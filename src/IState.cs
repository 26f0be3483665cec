using System.Collections.Generic;

/// <summary>
/// State interface
/// </summary>
public interface IState
{
    /// <summary>
    /// State needs preparation from prev state? Some states might need to know something about prev state
    /// </summary>
    bool NeedsPreparation { get; }

    /// <summary>
    /// True if state is finished
    /// </summary>
    bool IsFinished { get; }

    /// <summary>
    /// The list of follow up states
    /// </summary>
    List<IState> FollowUpStates { get; }

    /// <summary>
    /// Prepare
    /// </summary>
    /// <returns>True if preparation succesful</returns>
    bool Prepare();

    /// <summary>
    /// Enter this state
    /// </summary>
    void Enter();

    /// <summary>
    /// Updates this state each frame
    /// </summary>
    void Update(float deltaTime);

    /// <summary>
    /// Exit this state
    /// </summary>
    void Exit();

    /// <summary>
    /// Transition to follow up state
    /// </summary>
    IState Next(IState followUpState);
}
