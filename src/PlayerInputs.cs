using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, as Unity's Input System generates them from the project's input
/// asset: the Gameplay map with Movement (a 2D value) and Jump (a tap button).
/// </summary>
public class PlayerInputs
{
    public GameplayActions Gameplay { get; } = new GameplayActions();

    public void Enable()
    {
        Gameplay.Movement.Enable();
        Gameplay.Jump.Enable();
    }

    public void Disable()
    {
        Gameplay.Movement.Disable();
        Gameplay.Jump.Disable();
    }

    public class GameplayActions
    {
        public InputAction Movement { get; } = new InputAction("Movement");
        public InputAction Jump { get; } = new InputAction("Jump");
    }
}
