 
/*
 * Builds an InControl action set whose move, jump, shoot, throw, shield, start and two super
 * actions are each created by name in the constructor. The keyboard, controller and listening
 * flags are plain public fields that nothing in this class sets. AnyActionWasPressed reads the
 * shared menu action set, not this instance.
 */
using InControl;
 
 
public class ActionSet : PlayerActionSet {
    public PlayerAction Left;
    public PlayerAction Right;
    public PlayerAction Up;
    public PlayerAction Down;
    public PlayerAction Jump;
    public PlayerAction Shoot;
    public PlayerAction Throw;
    public PlayerAction Shield;
    public PlayerAction Start;
	public PlayerAction LeftSuper;
	public PlayerAction RightSuper;
	
	public bool m_IsKeyboard;
	public bool m_IsController;
	
	public bool m_Listening;
	
    public ActionSet() {
        Up = CreatePlayerAction( "Move Up" );
        Down = CreatePlayerAction( "Move Down" );
        Left = CreatePlayerAction( "Move Left" );
        Right = CreatePlayerAction( "Move Right" );
        Jump = CreatePlayerAction("Jump");
        Shoot = CreatePlayerAction("Shoot");
        Shield = CreatePlayerAction("Shield");
        Throw = CreatePlayerAction("Throw");
		
		LeftSuper = CreatePlayerAction("Left Super");
		RightSuper = CreatePlayerAction("Right Super");
        Start = CreatePlayerAction("Start");
    }
 
    /// <summary>
    /// Scans PermanentGameProperties.instance.menuActions rather than this object's own actions, so
    /// every ActionSet gives the same answer. It returns true at the first action pressed this
    /// frame and false if none was.
    /// </summary>
    public bool AnyActionWasPressed() {
        foreach( var action in PermanentGameProperties.instance.menuActions.Actions ) {
            if( action.WasPressed ) {
                return true;
            }
        }
 
        return false;
    }
}
