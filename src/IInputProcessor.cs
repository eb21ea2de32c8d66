/*
 * Contract for an input handler: ctrlacti, ctrlPreDeac and ctrlDeact, fire begin and end,
 * per-frame viewProcess with move and view input, crouch, reload, and use checks.
 */
using UnityEngine; 

public interface IInputProcessor
{
    void ctrlacti();
    bool ctrlPreDeac();
    void ctrlDeact();

	bool beginFire();
	bool endFire();
	bool CanExit();

    bool viewProcess(float deltaTime, Gameplay.PlayerInputTypes.MoveInput move, Gameplay.PlayerInputTypes.ViewDelta view);

    bool CanUse(InteractionObject obj);

	bool IsActive { get; }

    bool OnStartCrouch();
    bool OnStopCrouch();

    bool OnReload();
}
